/*
 * Holds one setting, a threshold that defaults to 0.5, which XmlSerializer maps to an az_config
 * root with a threshold element; Clone returns an independent copy and also serves ICloneable.
 */
using System;
using System.Xml.Serialization;

namespace AzimuthalIntensityHistogram
{
    /// <summary>
    /// クラス：一般データ設定。
    /// 処理：一般データ設定用のクラス。
    /// </summary>
    [XmlRoot("az_config")]
    public class clsAzConfig : ICloneable
    {
        /// <summary>
        /// 変動判定しきい値.
        /// </summary>
        [XmlElement("threshold")]
        public double Threshold { get; set; } = 0.5;

        /// <summary>
        /// XmlSerializer builds objects through this parameterless constructor, so a file without a
        /// threshold element loads as 0.5.
        /// </summary>
        public clsAzConfig()
        {
            this.Threshold = 0.5;
        }
        ~clsAzConfig()
        {

        }
        /// <summary>
        /// 複製.
        /// </summary>
        /// <returns></returns>
        public clsAzConfig Clone()
        {
            clsAzConfig clone = new clsAzConfig();
            clone.Threshold = this.Threshold;

            return clone;
        }
        object ICloneable.Clone()
        {
            return this.Clone();
        }
    }
}
