namespace QuaroVik
{
    /// <summary>
    /// Endpoint names checked by DBUtils.ValidateRights; each name matches a member of
    /// SolmeNo.Consts.ESN_MethodName, which the rights check parses.
    /// </summary>
    public enum EndPoint
    {
        CustomerBalance,
        CustomerDetail,
        CustomerList,
        InvoiceDetail2,
        TALVIVEXGetLocations,
        TALVIVEXUserProfile
    }
}
