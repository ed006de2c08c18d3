using System;

namespace Utilities
{
	/// <summary>
	/// Long work that runs on a worker thread, reports its progress and has its own completion
	/// callback.
	/// </summary>
	public interface IProgress
	{
		event ProgressHandler Progress;

		void WorkerMethod();

		void Callback(IAsyncResult result);
	}

	public delegate void ProgressHandler(ProgressEventArgs e);

	public delegate void WorkHandler();

	/// <summary>
	/// One progress report: step CurrentStep of TotalSteps, with a text or object to show.
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		public ProgressEventArgs(double currentStep, double totalSteps, object info)
		{
			CurrentStep = currentStep;
			TotalSteps = totalSteps;
			Info = info;
		}

		public double CurrentStep { get; private set; }

		public double TotalSteps { get; private set; }

		public object Info { get; private set; }
	}
}
