/*
 * Stores an index together with its own copy of an array of points.
 */
using System.Drawing;
using System;

namespace SAngler
{
	public struct stCoordObj
	{
		public int Index;
		public Point[] Coordinate;

		public stCoordObj(int iIndex, Point[] arrCoord)
		{
			this.Index = iIndex;
			// Copying stops later changes to the caller's array from reaching this value. A null
			// arrCoord throws when Length is read.
			this.Coordinate = new Point[arrCoord.Length];
			Array.Copy(arrCoord, Coordinate, arrCoord.Length);
		}
	}
}
