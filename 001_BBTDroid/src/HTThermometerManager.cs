/*
 * Drives a thermometer through the BT_commLib library and turns its callbacks into IThermometer
 * events. Start and Stop push their work onto a shared ThermometerQueueOperation, so library
 * startup and shutdown run in queue order. Startup registers a BTEventAdapter that routes each
 * library callback back into the manager's Notify methods. Those methods raise OnSyncStart once
 * per start, OnUpdateTemperatures with a device id or converted readings, or OnErrorOccurred.
 */
using Android.Runtime;
using BBTCore;
using JP.CO.Solvimex.Basalthermometer;
using System;
using System.Collections.Generic;

namespace BBT.Droid
{
    /// <summary>
    /// Implementation of IThermometer for Toshiba thermometer
    /// </summary>
    public class HTThermometerManager : IThermometer
    {
        public static readonly string Label = "HTThermometerManager";
        static bool _isDebugLog = true;

        ThermometerQueueOperation _queueOperation = ThermometerQueueOperation.SharedInstance();
        public long? DeviceId { get; set; }

        /// <summary>
        /// Set after a successful startup and cleared by NotifySyncStart and by the stop task, so
        /// OnSyncStart fires at most once per start.
        /// </summary>
        bool _isCallbackSyncStart;

        bool _isManagerStart;

        #region IThermometer implementation

        /// <summary>
        /// Each event starts with an empty handler, so it is never null and can be raised without a
        /// null check.
        /// </summary>
        public event ThermometerErrorOccurred OnErrorOccurred = (a, b) => { };
        public event ThermometerUpdateTemperatures OnUpdateTemperatures = (a, b) => { };
        public event EventHandler OnSyncStart = (a, b) => { };

        public void Start()
        {
            WriteLine(Label + ".Start");
            // A second Start before Stop is ignored. Stop clears the flag before queuing its work,
            // so a later Start queues a new startup.
            if (_isManagerStart)
            {
                WriteLine(Label + "was started");
                return;
            }
            _isManagerStart = true;
            _queueOperation.EnqueAndOperation(RunQueueTaskStart);
        }

        public void Stop()
        {
            WriteLine(Label + ".Stop");
            _isManagerStart = false;
            _queueOperation.EnqueAndOperation(RunQueueTaskStop);
        }

        #endregion

        /// <summary>
        /// The body is empty, so every trace call in this file produces no output.
        /// </summary>
        public static void WriteLine(object obj)
        {
        }

        public void NotifyReceivedDeviceId(long deviceId)
        {
            WriteLine(Label + ".NorifyReceivedDeviceId " + deviceId);
            // Only DeviceId is set in these arguments. The manager does not store the id, so its
            // DeviceId stays unset until it is set from outside.
            OnUpdateTemperatures(this, new ThermometerDataEventArgs { DeviceId = deviceId });
        }

        public void NotifyReceivedData (JP.CO.Solvimex.Basalthermometer.BT_temperature[] data)
        {
            WriteLine(Label + ".NotifyReceivedData");
            List<Temperature> temperatureList = TemperatureDxo.Convert(data);
            OnUpdateTemperatures(this, new ThermometerDataEventArgs { Temperatures = temperatureList });
        }

        public void NotifyReceivedNoData ()
		{
            WriteLine(Label + ".NotifyReceivedNoData");
			OnErrorOccurred (this, ThermometerErrorEventArgs.FindWithNoData ());
		}
		public void NotifySyncStart ()
		{
            WriteLine(Label + ".NotifySyncStart");
			if (_isCallbackSyncStart) {
				OnSyncStart (this, new EventArgs ());
				_isCallbackSyncStart = false;
			}
		}

		public void NotifyOtherDevice ()
		{
            WriteLine(Label + ".NotifyOtherDevice");
            OnErrorOccurred(this, ThermometerErrorEventArgs.FindWithOtherDevice());
		}

        public void NotifyFailed ()
		{
            WriteLine(Label + ".NotifyFailed");
			OnErrorOccurred (this, ThermometerErrorEventArgs.FindWithFailed());
		}

        #region run method

        void RunQueueTaskStart ()
		{
            WriteLine(Label + ".RunQueueTaskStart");
            // Any exception from startup, including the DeviceID assignment, is reported as not
            // supported, and the sync-start flag then stays false.
            System.GC.Collect ();
			try {
                BT_commLib.StartupSys(new BT_config(new BTEventAdapter {Manager = this}));
				// A known id is passed to the library before Start. Without one, the first
				// successful callback reports the device id instead of readings.
				if (DeviceId.HasValue) BT_commLib.DeviceID = DeviceId.Value;
                BT_commLib.Start();
				_isCallbackSyncStart = true;
			} catch {
                OnErrorOccurred(this, ThermometerErrorEventArgs.FindWithNotSupported());
			}
		}
			
        void RunQueueTaskStop ()
		{
            WriteLine(Label + ".RunQueueTaskStop");
			_isCallbackSyncStart = false;
			// Stop and StopSys sit in separate try blocks, so StopSys still runs when Stop throws.
			try {
				BT_commLib.Stop ();
			} catch {
			}
			try {
				BT_commLib.StopSys ();
			} catch {
			}
		}

        #endregion
    }

    public class BTEventAdapter : Java.Lang.Object, IBT_eventCbk
    {
        public HTThermometerManager Manager {get;set;}

        /// <summary>
        /// Every callback first lets NotifySyncStart raise OnSyncStart. A false result then ends
        /// handling with no further event.
        /// </summary>
        public void CbkFunc(BT_event e)
        {
            HTThermometerManager.WriteLine("CbkFunc");
            try {
                Manager.NotifySyncStart();
                bool result = e.Result;
                HTThermometerManager.WriteLine("result=" + result);
                if (!result) return;
                HTThermometerManager.WriteLine("DeviceId=" + e.DeviceID);
                // With no stored id, the device id is reported. A different id reports another
                // device. Only a matching id reads and forwards temperatures.
                if (!Manager.DeviceId.HasValue) {
                    Manager.NotifyReceivedDeviceId(e.DeviceID);
                } else if (Manager.DeviceId.Value != e.DeviceID) {
                    Manager.NotifyOtherDevice();
                } else {
                    var data = e.GetTempData();
                    Manager.NotifyReceivedData(data);
                }
            } catch (Java.Lang.Exception jex) {
                // A Java exception of the library's exception type is reported as "no
                // data". Any other exception is reported as a failure.
                BT_commLibException ex;
                try {
                    // JavaCast throws InvalidCastException when the Java exception is not of that
                    // type, which selects the failure path.
                    ex = jex.JavaCast<BT_commLibException>();
                } catch (InvalidCastException) {
                    HTThermometerManager.WriteLine(jex);
                    Manager.NotifyFailed();
                    return;
                }
                HTThermometerManager.WriteLine(ex);
                HTThermometerManager.WriteLine("error status=" + ex.Status);
                Manager.NotifyReceivedNoData ();
            } catch (Exception ex) {
                HTThermometerManager.WriteLine(ex);
                Manager.NotifyFailed();
            }
        }
    }
}
