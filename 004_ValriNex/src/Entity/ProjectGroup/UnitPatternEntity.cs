namespace ValriNex.Entity.ProjectGroup
{
    /// <summary>
    /// 組み合わせ条件リスト
    /// </summary>
    public class UnitPatternEntity
    {
        /// <summary>
        /// 選択した室外機
        /// </summary>
        public OutdoorUnitEntity Outdoor { get; set; }

        /// <summary>
        /// 選択した室内機
        /// </summary>
        public HydroUnitEntity Unit { get; set; }
    }
}
