using UnityEngine;

/// <summary>
/// Sound fx manager.
/// Plays menu music, in-game music and every sound effect of the game.
/// Effects follow the "IsSoundOn" setting and music the "IsMusicOn" setting; both are off until
/// switched on in the settings.
/// </summary>
public class SoundFxManager : MonoBehaviour 
{
	public static SoundFxManager instance;
	public bool m_IsSoundOn;

	public AudioSource m_MenuMusic;
	public AudioSource m_InGameMusic;
	public AudioSource m_Effects;

	public AudioClip m_ButtonClickClip;
	public AudioClip m_CoinClip;
	public AudioClip m_JumpClip;
	public AudioClip m_DeathClip;
	public AudioClip m_ExplosionClip;
	public AudioClip m_ShieldClip;
	public AudioClip m_MagnetClip;
	public AudioClip m_CoinDoublerClip;
	public AudioClip m_ChestClip;

	void Awake()
	{
		instance = this;
		m_IsSoundOn = PlayerPrefs.GetInt( "IsSoundOn", 0 ) == 1;
	}
	/// <summary>
	/// Plays the click and returns its length, so callers can wait for it before they act.
	/// </summary>
	public float PlayButtonClickSound()
	{
		PlaySound( m_ButtonClickClip );
		return m_ButtonClickClip.length;
	}

	public void PlayCoinSound()			{ PlaySound( m_CoinClip ); }
	public void PlayJumpSound()			{ PlaySound( m_JumpClip ); }
	public void PlayDeathSound()		{ PlaySound( m_DeathClip ); }
	public void Explosion()				{ PlaySound( m_ExplosionClip ); }
	public void PlayShieldSound()		{ PlaySound( m_ShieldClip ); }
	public void PlayMagnetSound()		{ PlaySound( m_MagnetClip ); }
	public void PlayCoinDoublerSound()	{ PlaySound( m_CoinDoublerClip ); }
	public void PlayChestSound()		{ PlaySound( m_ChestClip ); }

	void PlaySound( AudioClip _Clip )
	{
		if( m_IsSoundOn )
			m_Effects.PlayOneShot( _Clip );
	}

	public void StartMenuMusic( bool _Start )
	{
		StartMusic( m_MenuMusic, _Start );
	}

	public void StartInGameMusic( bool _Start )
	{
		StartMusic( m_InGameMusic, _Start );
	}
	/// <summary>
	/// Starts a track while music is on and it is not already playing, or stops it.
	/// </summary>
	void StartMusic( AudioSource _Music, bool _Start )
	{
		if( !_Start )
		{
			_Music.Stop();
		}
		else if( PlayerPrefs.GetInt( "IsMusicOn", 0 ) == 1 && !_Music.isPlaying )
		{
			_Music.Play();
		}
	}
	/// <summary>
	/// Multiplies the in-game music's volume: 0.4 lowers it at a crash, 2.5 restores it.
	/// </summary>
	public void VolumeDown( float _Factor )
	{
		m_InGameMusic.volume *= _Factor;
	}
}
