// Stand-in for Android.Media.MediaPlayer (Mono.Android): plays from Start to Stop; no sound is made, the host prints each start and stop.
using Android.Content;
using Android.Host;

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        bool prepared;

        public virtual bool IsPlaying { get; private set; }

        public virtual bool Looping { get; set; }

        internal Android.Net.Uri? Source { get; private set; }

        public virtual void SetDataSource(Context? context, Android.Net.Uri uri)
        {
            Source = uri;
        }

        /// <summary>
        /// This stub ignores the attributes.
        /// </summary>
        public virtual void SetAudioAttributes(AudioAttributes attributes)
        {
        }

        public virtual void SetAudioStreamType(Stream streamtype)
        {
        }

        public virtual void Prepare()
        {
            if (Source == null)
            {
                // Android throws IllegalStateException here, while this stub throws the base
                // Java.Lang.Exception.
                throw new Java.Lang.Exception("prepare called in state 1");
            }
            prepared = true;
        }

        public virtual void Start()
        {
            IsPlaying = prepared;
            AndroidHost.Current.Print("sound play " + Source + (Looping ? " looping" : ""));
        }

        public virtual void Stop()
        {
            if (IsPlaying)
            {
                AndroidHost.Current.Print("sound stop " + Source);
            }
            IsPlaying = false;
        }

        public virtual void Reset()
        {
            IsPlaying = false;
            prepared = false;
            Source = null;
        }

        public virtual void Release()
        {
            Reset();
        }
    }
}
