namespace TimeMaster.Enums
{
    /// <summary>
    /// The divider setting that DivCalc_DE found.
    /// </summary>
    public class CalcOutput
    {
        /// <summary>
        /// 0 when a setting was found, 1 when none fits.
        /// </summary>
        public byte status;
        public float FeedBackDiv;
        public uint PostDiv;
        public byte mDriver;
    }
}
