/*
 * Plays a sound from a URI through one shared player instance, optionally with a repeating
 * vibration and a 60-second auto-stop. PlaySound first tears down any earlier playback, vibration
 * and timer. It then builds a fresh MediaPlayer, picks media or alarm routing, and starts sound
 * and vibration together. StopSound clears the same three pieces of state, and the looping timer
 * calls it on its own. IsLooping must be set before PlaySound, since it is read only there.
 */
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Util;
using System;
using System.Threading;
using System.Threading.Tasks;
#nullable enable

namespace SYSAFEN.Droid;

public class CustomMediaPlayer
{
    /// <summary>
    /// Created lazily by GetInstance; the private constructor makes that the only way to get an
    /// instance.
    /// </summary>
    private static CustomMediaPlayer? Instance;
    private MediaPlayer? mediaPlayer;
    private Vibrator? vibrator;
    /// <summary>
    /// Holds the pending 60-second auto-stop of a looping sound; cancelling it ends that wait.
    /// </summary>
    private CancellationTokenSource? cancellationTokenSource;

    /// <summary>
    /// Android waveform timings in milliseconds: wait 0, vibrate 2500, pause 1500. With repeat
    /// index 0 this gives a 4-second cycle until cancelled.
    /// </summary>
    private long[] vibratePattern = { 0, 2500, 1500 };

    private CustomMediaPlayer()
    {
    }

    public static CustomMediaPlayer GetInstance()
    {
        if (Instance == null)
        {
            Instance = new CustomMediaPlayer();
        }
        return Instance;
    }

    public bool IsLooping { get; set; } = false;

    /// <summary>
    /// With isSetting true the sound plays as media with no vibration; with false it plays as an
    /// alarm and vibrates.
    /// </summary>
    public void PlaySound(Context? context, Android.Net.Uri? uri, bool isSetting = false)
    {
        try
        {
            // [SYSAFEN] 핵심 수정: URI가 null이면 재생하지 않음 -> 기존에 뜨는 시스템 소리 오류 해결
            if (uri == null)
            {
                Log.Error(nameof(CustomMediaPlayer), "URI is null, cannot play sound");
                return;
            }

            // Releases the previous player so two sounds never overlap on this instance.
            if (mediaPlayer != null)
            {
                if (mediaPlayer.IsPlaying) mediaPlayer.Stop();
                mediaPlayer.Release();
                mediaPlayer = null;
            }
            if (vibrator != null)
            {
                vibrator.Cancel();
            }
            // Cancelling the old token makes its pending delay throw, so a stale timer cannot stop
            // the new sound.
            if (cancellationTokenSource != null)
            {
                cancellationTokenSource.Cancel();
                cancellationTokenSource = null;
            }

            mediaPlayer = new MediaPlayer();

            // Android 12 (S) and later get the vibrator through VibratorManager, and older
            // versions use the plain vibrator service. A null context leaves vibrator null, which
            // skips vibration below.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.S)
            {
                VibratorManager? vibratorManager = (VibratorManager?)context?.GetSystemService(Context.VibratorManagerService);
                vibrator = vibratorManager?.DefaultVibrator;
            }
            else
            {
                vibrator = (Vibrator?)context?.GetSystemService(Context.VibratorService);
            }

            mediaPlayer.SetDataSource(context, uri);

            // 오디오 설정
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Android.Media.AudioAttributes.Builder? audioAttributesBuilder = new Android.Media.AudioAttributes.Builder();
                if (isSetting)
                {
                    audioAttributesBuilder
                        .SetUsage(AudioUsageKind.Media)
                        .SetContentType(AudioContentType.Music);
                }
                else
                {
                    audioAttributesBuilder
                        .SetUsage(AudioUsageKind.Alarm)
                        .SetContentType(AudioContentType.Sonification);
                }
                mediaPlayer.SetAudioAttributes(audioAttributesBuilder!.Build());
            }
            else
            {
                // 레거시 지원
#pragma warning disable CS0618
                if (isSetting)
                {
                    mediaPlayer.SetAudioStreamType(Android.Media.Stream.Music);
                }
                else
                {
                    mediaPlayer.SetAudioStreamType(Android.Media.Stream.Alarm);
                }
#pragma warning restore CS0618
            }

            // Looping is applied before Prepare, and Prepare loads the source synchronously so
            // Start can follow at once.
            mediaPlayer.Looping = IsLooping;
            mediaPlayer.Prepare();

            // 진동 로직
            if (!isSetting && vibrator != null)
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    // Repeat index 0 restarts the pattern from its first entry, so vibration
                    // continues until Cancel.
                    VibrationEffect? vibrationEffect = VibrationEffect.CreateWaveform(vibratePattern, 0);
                    vibrator.Vibrate(vibrationEffect);
                }
                else
                {
                    vibrator.Vibrate(vibratePattern, 0);
                }
            }
            mediaPlayer.Start();

            // 60초 타이머 로직
            if (IsLooping)
            {
                CancellationTokenSource cts = new CancellationTokenSource();
                cancellationTokenSource = cts;
                // A looping alarm started now stops itself 60000 ms later, unless StopSound or
                // another PlaySound cancels the token first.
                Task.Run(async () =>
                {
                    try
                    {
                        await Task.Delay(60000, cts.Token);
                        StopSound();
                    }
                    catch (TaskCanceledException) { }
                }, cts.Token);
            }
        }
        catch (Exception ex)
        {
            // A failure at any step releases the half-built player and stops vibration, so the
            // error is only logged.
            Log.Error(nameof(CustomMediaPlayer), "Error playing sound: " + ex.Message);
            // 에러 발생 시 자원 해제 (중요: 앱이 죽지 않도록)
            if (mediaPlayer != null)
            {
                try { mediaPlayer.Release(); } catch { }
                mediaPlayer = null;
            }
            if (vibrator != null)
            {
                try { vibrator.Cancel(); } catch { }
            }
        }
    }

    public bool IsPlaying()
    {
        // Returns false both when nothing was started and after StopSound has cleared the player.
        return mediaPlayer != null && mediaPlayer.IsPlaying;
    }

    public void StopSound()
    {
        try
        {
            if (mediaPlayer != null)
            {
                if (mediaPlayer.IsPlaying) mediaPlayer.Stop();
                // Reset returns the player to idle before Release. The field is then cleared so
                // IsPlaying and a later PlaySound see no player.
                mediaPlayer.Reset();
                mediaPlayer.Release();
                mediaPlayer = null;
            }

            if (vibrator != null)
            {
                vibrator.Cancel();
                vibrator = null;
            }

            if (cancellationTokenSource != null)
            {
                cancellationTokenSource.Cancel();
                cancellationTokenSource = null;
            }
        }
        catch (Exception ex)
        {
            // Clearing the fields even on failure lets the next PlaySound start from empty state
            // instead of touching a broken player.
            Log.Error(nameof(CustomMediaPlayer), "Error stopping sound: " + ex.Message);
            // 에러 발생해도 핸들러는 비우기
            mediaPlayer = null;
            vibrator = null;
            cancellationTokenSource = null;
        }
    }
}
