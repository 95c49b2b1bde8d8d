/*
 * Destroys its own GameObject once its AudioSource stops playing or Stop is called; on destruction
 * it unregisters from AudioManager and passes OverAction true if Stop ended playback, false
 * otherwise.
 */
using System;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	private AudioSource audiosource;

	private ushort id;

	private bool isVoice;

	private Action<bool> overAction;

	protected bool stop;

	public ushort Id
	{
		get
		{
			return this.id;
		}
		set
		{
			this.id = value;
		}
	}

	public bool IsVoice
	{
		get
		{
			return this.isVoice;
		}
		set
		{
			this.isVoice = value;
		}
	}

	public Action<bool> OverAction
	{
		get
		{
			return this.overAction;
		}
		set
		{
			this.overAction = value;
		}
	}

	private void Start()
	{
		// The object needs an AudioSource; if none is found this is null and Update throws.
		this.audiosource = base.GetComponent<AudioSource>();
	}

	private void Update()
	{
		// If the clip is not yet playing by the first Update, the object is destroyed at once.
		if (!this.audiosource.isPlaying)
		{
			this.stop = false;
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void Stop()
	{
		// Set before Destroy so that OnDestroy, which runs later, reports true.
		this.stop = true;
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnDisable()
	{
		// Disabling the object also ends it, and OnDestroy reports the current stop value.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnDestroy()
	{
		AudioManager.RemoveAudio(this);
		// A null OverAction is skipped; AudioManager removal happens in every case.
		if (this.overAction != null)
		{
			this.overAction(this.stop);
		}
	}
}
