namespace clsImgAggrPrj
{
    /// <summary>
    /// A detector model of a file type (detector config).
    /// </summary>
    public class clsDetectorType
    {
        /// <summary>Id: "(file type id)_(code)", code CUSTOM = size entered by the user</summary>
        public string Id { get; set; } = "";
        /// <summary>Name shown</summary>
        public string Name { get; set; } = "";
        /// <summary>Image width [px]</summary>
        public long Width { get; set; } = 0;
        /// <summary>Image height [px]</summary>
        public long Height { get; set; } = 0;
    }
}
