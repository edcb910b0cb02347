using System.Collections.Generic;

namespace TimeMaster.Model
{
    public static class FrequencyHolesDefinition
    {
        /// <summary>
        /// Inclusive start and end, in MHz, of the two gaps that DivCalc_DE's divider windows leave
        /// between 1 and 725 MHz (SiT3521 and SiT3522).
        /// </summary>
        public static Dictionary<double, double> _Type1FrequencyHoles = new Dictionary<double, double>
        {
            { 300.600001, 307.499999 },
            { 601.200001, 614.999999 }
        };
    }
}
