/*
 * Serializable list type that collects GetContractDetailExtResponse entries, one entry per result.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class GetContractDetailExt : List<GetContractDetailExtResponse> { }
}
