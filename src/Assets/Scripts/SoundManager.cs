using UnityEngine;

// The 2D sounds and the menu music of the game scene. clips is indexed by (int)eSoundClip2D.
// Sound effects play only when User.Instance.SoundEnabled, music only when MusicEnabled.
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	public enum eSoundClip2D
	{
		fx_GuiTap = 0,
		fx_Bite1,			// fx_Bite1..fx_Bite3 follow each other (PlayRandom2D)
		fx_Bite2,
		fx_Bite3,
		fx_Frog2,
		fx_Bubble,
		fx_Coin,
		fx_Powerup,
		fx_LifeLost,
		fx_Dash,
		fx_WallCrush,
		fx_Crash,
		fx_SwitchOn,
		fx_DoorOpen,
		fx_SpikeTrap,
		fx_BallKick,
		fx_GoalOvation,
		fx_HISS,
		fx_Train,
		fx_TruckHorn,
		fx_Metro,
		fx_CarHorn,
		fx_Bunny,
		fx_Dragon,
		fx_Ovation,
		fx_PUBG,
		fx_SoccerTeam,
		fx_Music_1,
	}

	public AudioClip[]	clips;
	public int			channels	= 3;

	private AudioSource[]	sources;
	private AudioSource		musicSource;

	void Awake()
	{
		Instance = this;
		sources = new AudioSource[Mathf.Max(1, channels)];
		for (int i = 0; i < sources.Length; i++)
		{
			sources[i] = gameObject.AddComponent<AudioSource>();
		}
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
	}

	private AudioClip getClip(eSoundClip2D clip)
	{
		int i = (int)clip;
		return (clips != null && i >= 0 && i < clips.Length) ? clips[i] : null;
	}

	public void Play2D(eSoundClip2D clip, int channel = 0, float volume = 1f)
	{
		AudioClip c = getClip(clip);
		if (!User.Instance.SoundEnabled || c == null)
		{
			return;
		}
		sources[Mathf.Clamp(channel, 0, sources.Length - 1)].PlayOneShot(c, volume);
	}

	// one of count clips from first on
	public void PlayRandom2D(eSoundClip2D first, int count, float volume)
	{
		Play2D(first + Random.Range(0, count), 0, volume);
	}

	// the looping music source (already playing that clip: left alone); null when music is off
	public AudioSource PlayMenuMusic(eSoundClip2D clip)
	{
		AudioClip c = getClip(clip);
		if (!User.Instance.MusicEnabled || c == null)
		{
			return null;
		}
		if (musicSource.clip != c || !musicSource.isPlaying)
		{
			musicSource.clip = c;
			musicSource.Play();
		}
		return musicSource;
	}

	public void stopAllClips()
	{
		for (int i = 0; i < sources.Length; i++)
		{
			if (sources[i].isPlaying)
			{
				sources[i].Stop();
			}
		}
		if (musicSource.isPlaying)
		{
			musicSource.Stop();
		}
	}
}
