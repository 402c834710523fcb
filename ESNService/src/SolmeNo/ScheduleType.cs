namespace SolmeNo
{
    /// <summary>
    /// The rate schedule a contract escalation belongs to, sent as @ScheduleType to
    /// ESN_GetContractScheduleRates.
    /// </summary>
    public enum ScheduleType
    {
        ContractBase,
        EquipmentBase,
        MGMGBase,
        MGBase,
        MGOverage,
        Overage
    }
}
