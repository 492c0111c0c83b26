/*
 * Central audio player. The first instance's Start loads clips from Resources into static fields
 * that every instance shares. Each instance then binds two child AudioSources, one for music and
 * one for effects. Other scripts find this object and call its play methods with the static clips,
 * for example Play_A_Sound(SoundController.m_Hit). The static NoMusic and NoSound flags are copied
 * onto the sources only in Update, so a toggle takes effect on the next frame. Start must have run
 * before any play, stop or volume call, because those calls use the sources it looks up.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	/// <summary>
	/// Static, so muting applies to every SoundController at once.
	/// </summary>
	public static bool NoMusic = false;
	public static bool NoSound = false;
	public GameObject MusicManager;
	public GameObject EffectManager;
	public AudioSource m_AS_Effect;
	public AudioSource m_AS_Music;
	public static AudioClip m_Cover;
	public static AudioClip m_Scene1;
	public static AudioClip m_Scene2;
	public static AudioClip m_Scene3;
	public static AudioClip m_MapMusic1;
	public static AudioClip m_Lose;
	public static AudioClip m_Win;
	public static AudioClip m_Plant_Hub;
	public static AudioClip m_Place_Plant;
	public static AudioClip m_Hit;
	public static AudioClip m_Melon_Hit;
	public static AudioClip m_Toast_Hit;
	public static AudioClip m_Attack1;
	public static AudioClip m_Attack2;
	public static AudioClip m_Attack3;
	public static AudioClip m_Enemy_Die1;
	public static AudioClip m_Enemy_Die2;
	public static AudioClip m_Water;
	public static AudioClip m_Cleaner;
	public static AudioClip m_Click;
	public static AudioClip m_Close;
	public static AudioClip m_Back;
	public static AudioClip m_Switch;
	public static AudioClip m_ReadyGo;
	public static AudioClip m_Bet;
	public static AudioClip m_Run;
	
	/// <summary>
	/// Guards the static clip loading so later instances reuse the clips that are already loaded
	/// instead of loading them again.
	/// </summary>
	public static bool HasInit = false;
	// Use this for initialization
	void Start () {
		if(!HasInit)
		{
			HasInit = true;
			
			m_Scene1 = Resources.Load("Sounds/Music/M_Scene1", typeof(AudioClip)) as AudioClip;
			m_MapMusic1 = Resources.Load("Sounds/Music/M_MapMusic1", typeof(AudioClip)) as AudioClip;
			m_Win = Resources.Load("Sounds/Music/M_Win", typeof(AudioClip)) as AudioClip;
			m_Lose = Resources.Load("Sounds/Music/M_Lose", typeof(AudioClip)) as AudioClip;
			m_Plant_Hub = Resources.Load("Sounds/Effect/S_Plant_Hub", typeof(AudioClip)) as AudioClip;
			m_Place_Plant = Resources.Load("Sounds/Effect/S_Place_Plant", typeof(AudioClip)) as AudioClip;
			m_Hit = Resources.Load("Sounds/Effect/S_Hit", typeof(AudioClip)) as AudioClip;
			m_Melon_Hit = Resources.Load("Sounds/Effect/S_Melon_Hit", typeof(AudioClip)) as AudioClip;
			m_Toast_Hit = Resources.Load("Sounds/Effect/S_Toast_Hit", typeof(AudioClip)) as AudioClip;
			m_Attack2 = Resources.Load("Sounds/Effect/S_Attack2", typeof(AudioClip)) as AudioClip;
			m_Attack3 = Resources.Load("Sounds/Effect/S_Attack3", typeof(AudioClip)) as AudioClip;
			m_Enemy_Die1 = Resources.Load("Sounds/Effect/S_Enemy_Die1", typeof(AudioClip)) as AudioClip;
			m_Enemy_Die2 = Resources.Load("Sounds/Effect/S_Enemy_Die2", typeof(AudioClip)) as AudioClip;
			m_Water = Resources.Load("Sounds/Effect/S_Water", typeof(AudioClip)) as AudioClip;
			m_Cleaner = Resources.Load("Sounds/Effect/S_Cleaner", typeof(AudioClip)) as AudioClip;
			m_Click = Resources.Load("Sounds/UI/S_Click", typeof(AudioClip)) as AudioClip;
			m_ReadyGo = Resources.Load("Sounds/Effect/ReadyGo", typeof(AudioClip)) as AudioClip;
			
			m_Bet = Resources.Load("Sounds/UI/luck_wait", typeof(AudioClip)) as AudioClip;
			m_Run = Resources.Load("Sounds/UI/Run", typeof(AudioClip)) as AudioClip;
			
			
		}
		// Requires direct children named "MusicManager" and "EffectManager", each carrying an
		// AudioSource.
		MusicManager = gameObject.transform.FindChild("MusicManager").gameObject;
		m_AS_Music = MusicManager.GetComponent<AudioSource>();
		
		EffectManager = gameObject.transform.FindChild("EffectManager").gameObject;
		m_AS_Effect = EffectManager.GetComponent<AudioSource>();
		
		// These starting volumes are set on every Start, so a volume chosen earlier through
		// Set_Music_Volumn on another instance does not carry over.
		m_AS_Music.volume = 0.3f;
		m_AS_Effect.volume = 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		// Disabling an AudioSource silences it, and the flags are rechecked every frame, so
		// Enable_Music and the other toggles only need to flip a flag.
		if(NoMusic)
		{
			m_AS_Music.enabled = false;	
		}
		else
		{
			m_AS_Music.enabled = true;	
		}
		if(NoSound)
		{
			m_AS_Effect.enabled = false;	
		}
		else
		{
			m_AS_Effect.enabled = true;	
		}
	}
	
	public void Loop_Music(AudioClip Music)
	{
		// Replaces whatever clip is on the music source and loops it; a null clip or a missing
		// source leaves the current music untouched.
		if(m_AS_Music != null && Music != null)
		{
			m_AS_Music.loop = true;
			m_AS_Music.playOnAwake = true;
			m_AS_Music.clip = Music;
			m_AS_Music.Play();
		}
	}
	
	public void Play_A_Music(AudioClip Music)
	{
		if(m_AS_Music != null && Music != null)
		{
			// The looping clip is stopped first so the one-shot plays alone, and loop is cleared
			// so a later Play() does not resume looping.
			m_AS_Music.Stop();
			m_AS_Music.loop = false;
			m_AS_Music.playOnAwake = false;
			m_AS_Music.PlayOneShot(Music);
		}
	}
	
	public void Play_A_Sound(AudioClip Sound)
	{
		if(m_AS_Effect != null && Sound != null)
		{
			// PlayOneShot mixes over clips already playing on the source, so rapid hits overlap
			// instead of cutting each other off.
			m_AS_Effect.PlayOneShot(Sound);
		}
	}
	
	public void Stop_Music()
	{
		m_AS_Music.Stop();
	}
	public void Stop_Sound()
	{
		m_AS_Effect.Stop();
	}
	/// <summary>
	/// Only flips the flag; Update applies it on the next frame.
	/// </summary>
	public void Enable_Music()
	{
		NoMusic = false;
	}
	public void Disable_Music()
	{
		NoMusic = true;
	}
	public void Enable_Sound()
	{
		NoSound = false;
	}
	public void Disable_Sound()
	{
		NoSound = true;
	}
	public void Set_Music_Volumn(float volume)
	{
		// Clamped to the AudioSource range of 0 to 1, so 1.4 becomes 1.0 and -0.2 becomes 0.
		if(volume > 1.0f) volume = 1.0f;
		if(volume < 0.0f) volume = 0.0f;
		m_AS_Music.volume = volume;
	}
	public void Set_Sound_Volumn(float volume)
	{
		if(volume > 1.0f) volume = 1.0f;
		if(volume < 0.0f) volume = 0.0f;
		m_AS_Effect.volume = volume;
	}
}
