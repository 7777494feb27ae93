namespace clsImgAggrPrj
{
    /// <summary>
    /// An outside program offered as a menu item (system config).
    /// </summary>
    public class clsCustomFunc
    {
        /// <summary>Menu text</summary>
        public string Menu { get; set; } = "";
        /// <summary>Program started by the menu item</summary>
        public string Exe { get; set; } = "";
        /// <summary>Arguments given to the program</summary>
        public string Args { get; set; } = "";
    }
}
