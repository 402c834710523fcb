/*
 * Result of a machine-performance request: a success flag, a message, and the path of any produced
 * output.
 */
namespace SolmeNo
{
    public class ESN_GetMachinePerformanceResponse
    {
        public bool IsSuccess
        {
            get;
            set;
        }
        public string ResponseMessage
        {
            get;
            set;
        }
        public string OutputPath
        {
            get;
            set;
        }
    }
}
