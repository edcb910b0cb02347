using System.Collections.ObjectModel;

namespace TimeMaster.PartNumbers
{
    public class SiT5155
    {
        /// <summary>
        /// The fixed list, in MHz, that the SiT5155 family picks its frequency from in the wizard.
        /// </summary>
        public static ObservableCollection<string> ListOfFrequency = new ObservableCollection<string>()
        {
            "10",
            "12.8",
            "19.2",
            "20",
            "25",
            "26",
            "38.4",
            "40",
            "50"
        };
    }
}
