/*
 * Runs queued actions one after another on a single background task. EnqueAndOperation adds an
 * action under the lock and starts a worker when none is running. The worker takes items until the
 * queue is empty and then clears its running flag.
 */
using System;
using System.Collections;
using System.Threading.Tasks;

namespace BBTCore
{		
	public class ThermometerQueueOperation : Queue
	{
		bool _isRunQueueProcess;
		readonly object lockObj = new object();
		public static ThermometerQueueOperation _instance;
		
		protected ThermometerQueueOperation()
		{
		}

		public static ThermometerQueueOperation SharedInstance()
		{
			// The singleton is created lazily on first call, outside lockObj.
			_instance = _instance ?? new ThermometerQueueOperation();
			return _instance;
		}

		public void EnqueAndOperation(Action action)
		{
			lock (lockObj)
			{
				this.Enqueue(action);
			}
			this.StartQueueProcess();
		}

		void StartQueueProcess()
		{
			lock (lockObj)
			{
				if (!this._isRunQueueProcess)
				{
					this._isRunQueueProcess = true;
					Task.Run(() =>
					{
						while (true)
						{
							Action action;
							lock (lockObj)
							{
								// The flag is cleared under the same lock as the Count check, so a
								// concurrent enqueue either is taken by this worker or starts a
								// new one.
								if (this.Count == 0)
								{
									this._isRunQueueProcess = false;
									return;
								}
								action = this.Dequeue() as Action;
							}
							try
							{
								// Exceptions are swallowed so that one failing action does not
								// stop the rest of the queue.
								action.Invoke();
							}
							catch (Exception)
							{
							}
						}
					});
				}
			}
		}
	}
}
