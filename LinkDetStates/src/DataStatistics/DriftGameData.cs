namespace DataStatistics
{
    /// <summary>
    /// Statistics of one drift race, gathered by the statistics module and sent with the end of the
    /// game. Counts are whole numbers, speeds and lengths are whole units, and energies, effects and
    /// times are floats that the report multiplies by 1000.
    /// </summary>
    public class DriftGameData
    {
        public IntCrypto _NormalNo2UseCount = new IntCrypto(0);
        public IntCrypto _PerfectNo2UseCount = new IntCrypto(0);
        public IntCrypto _SuperNo2UseCount = new IntCrypto(0);

        public IntCrypto _SmallRushCount = new IntCrypto(0);
        public FloatCrypto _SmallRushEffect = new FloatCrypto(0f);
        public FloatCrypto _SmallRushSkillTimeMax = new FloatCrypto(0f);
        /// <summary>
        /// Times are stored as floats. For example, a total of 1.25 s is reported as 1250 after the
        /// factor of 1000.
        /// </summary>
        public FloatCrypto _SmallRushSkillTimeTotal = new FloatCrypto(0f);

        /// <summary>
        /// Each boost group holds a count, an effect, a largest time and a summed time. For
        /// example, 3 rushes totalling 4.5 s average 1.5 s.
        /// </summary>
        public IntCrypto _PNo2RushCount = new IntCrypto(0);
        public FloatCrypto _PNo2Effect = new FloatCrypto(0f);
        public FloatCrypto _PNo2SkillTimeMax = new FloatCrypto(0f);
        public FloatCrypto _PNo2SkillTimeTotal = new FloatCrypto(0f);

        public IntCrypto _SNo2RushCount = new IntCrypto(0);
        public FloatCrypto _SNo2Effect = new FloatCrypto(0f);
        public FloatCrypto _SNo2SkillTimeMax = new FloatCrypto(0f);
        public FloatCrypto _SNo2SkillTimeTotal = new FloatCrypto(0f);

        public IntCrypto _ONo2RushCount = new IntCrypto(0);
        public FloatCrypto _ONo2Effect = new FloatCrypto(0f);
        public FloatCrypto _ONo2SkillTimeMax = new FloatCrypto(0f);
        public FloatCrypto _ONo2SkillTimeTotal = new FloatCrypto(0f);

        public IntCrypto _GetNo2 = new IntCrypto(0);
        public FloatCrypto _ItemNo2AddMax = new FloatCrypto(0f);
        public FloatCrypto _TotalNO2BottleValue = new FloatCrypto(0f);

        public IntCrypto _OvertakCount = new IntCrypto(0);
        public FloatCrypto _OverTakeNo2AddMax = new FloatCrypto(0f);
        public FloatCrypto _OverTakeNo2AddTotal = new FloatCrypto(0f);

        public FloatCrypto _No2CostMax = new FloatCrypto(0f);
        /// <summary>
        /// Minimums start at 0 like every other field. With non-negative samples, a plain min would
        /// stay 0, so the first sample has to replace it.
        /// </summary>
        public FloatCrypto _No2CostMin = new FloatCrypto(0f);
        public FloatCrypto _No2CostTotal = new FloatCrypto(0f);
        public IntCrypto _No2CostCount = new IntCrypto(0);

        /// <summary>
        /// IntCrypto holds only whole numbers, so a speed such as 87.6 must be converted before it
        /// is stored.
        /// </summary>
        public IntCrypto _SpeedMax1 = new IntCrypto(0);
        public IntCrypto _NormalSpeedMax = new IntCrypto(0);
        public IntCrypto _PveRaceLength = new IntCrypto(0);
        public IntCrypto _PveRoadLength = new IntCrypto(0);

        public FloatCrypto _No2Init = new FloatCrypto(0f);
        public FloatCrypto _No2End = new FloatCrypto(0f);
        public FloatCrypto _AccelerationMax = new FloatCrypto(0f);
        public FloatCrypto _NormalAccelerationMax = new FloatCrypto(0f);

        public FloatCrypto _DriftNo2AddMax = new FloatCrypto(0f);
        public FloatCrypto _DriftNo2AddTotal = new FloatCrypto(0f);
        public IntCrypto _DriftCount = new IntCrypto(0);
        public FloatCrypto _DriftTimeMax = new FloatCrypto(0f);
        public FloatCrypto _DriftTimeMin = new FloatCrypto(0f);
        public FloatCrypto _DriftTimeTotal = new FloatCrypto(0f);
    }
}
