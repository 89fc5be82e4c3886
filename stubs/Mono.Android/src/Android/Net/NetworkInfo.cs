// Stand-in for Android.Net.NetworkInfo (Mono.Android).
namespace Android.Net
{
    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo()
        {
        }

        /// <summary>
        /// IsConnected is fixed at true here, whereas Android reports the network's actual state.
        /// </summary>
        public virtual bool IsConnected => true;
    }
}
