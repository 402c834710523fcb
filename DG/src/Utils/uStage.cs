/*
 * Defines progress contracts. IProgressIndicator sets a step count and message with InitStage,
 * moves forward with AdvanceStep (optionally with a progress value) and ends with ShutDown.
 * IMultiStageProgressIndicator adds setting up and advancing whole stages.
 */
namespace DG.Utils
{
	public interface IProgressIndicator
	{
		void InitStage(int iMaxSteps, string sInitialStepMessage);
		void AdvanceStep(string sNewStepMessage);
		void AdvanceStep(string sNewStepMessage, int iStepProgressVal);
		void ShutDown();
	}

	public interface IMultiStageProgressIndicator : IProgressIndicator
	{
		void InitStage(int iMaxSteps, string sStageMessage, string sInitialStepMessage);
		void InitStages(ProgressIndicatorUtils.StageInfo[] arStages, string sInitialStepMessage);
		void AdvanceStage(int iMaxSteps, string sInitialStepMessage);
		/// <summary>
		/// These overloads also report how the previous stage ended and, optionally, remarks about
		/// it.
		/// </summary>
		void AdvanceStage(int iMaxSteps, string sInitialStepMessage, ProgressIndicatorUtils.StageResult enmPrevResult);
		void AdvanceStage(int iMaxSteps, string sInitialStepMessage, ProgressIndicatorUtils.StageResult enmPrevResult, string sPrevRemarks);
	}
}
