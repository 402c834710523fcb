/*
 * Serializable list type that collects GetContractLeaseDetailResponse entries, one entry per
 * result.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class GetContractLeaseDetail : List<GetContractLeaseDetailResponse> { }
}
