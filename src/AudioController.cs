/*
 * Plays UI sounds on one AudioSource; Awake publishes the instance as Instance.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static AudioController Instance;

	public AudioSource m_audioSource;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Plays the clip Sounds/UI/_name.
	/// </summary>
	public void PlayUISound(string _name, bool _loop = false)
	{
		// Each call swaps the single source's clip, cutting off any sound still playing.
		m_audioSource.clip = Resources.Load<AudioClip>("Sounds/UI/" + _name);
		m_audioSource.loop = _loop;
		m_audioSource.Play();
	}
}
