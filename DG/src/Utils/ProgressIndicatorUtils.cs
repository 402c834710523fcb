namespace DG.Utils
{
    /// <summary>
    /// Stage descriptions and outcomes for IMultiStageProgressIndicator.
    /// </summary>
    public static class ProgressIndicatorUtils
    {
        public class StageInfo
        {
            public int MaxSteps;
            public string StageMessage;
        }

        public enum StageResult
        {
            Succeeded,
            Warning,
            Failed
        }
    }
}
