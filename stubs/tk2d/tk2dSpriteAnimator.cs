// Stands in for 2D Toolkit (tk2d): sprite animation (tk2dSpriteAnimator, tk2dUISpriteAnimator, tk2dSpriteAnimation, clips and frames).
// As in tk2d, an animator advances in LateUpdate (tk2dUISpriteAnimator with unscaled time). A clip runs frames.Length / fps
// seconds; frames with triggerEvent fire AnimationEventTriggered when reached (the start frame's at the next update), a Once clip
// fires AnimationCompleted at its end. A clip name the library lacks (or no library) plays a blank clip of that name that
// completes at the next update, so a handler assigned right after Play still gets it.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class tk2dSpriteAnimationFrame
{
	public bool triggerEvent;
	public string eventInfo = "";
}

[Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name = "";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;

	public tk2dSpriteAnimationFrame GetFrame(int frame) { return frames[frame]; }
}

// The clip library (a component on its own object, as in tk2d).
public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		if (clips == null) return null;
		foreach (tk2dSpriteAnimationClip clip in clips)
			if (clip != null && clip.name == name) return clip;
		return null;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	[SerializeField] tk2dSpriteAnimation library;

	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	tk2dBaseSprite sprite;
	tk2dSpriteAnimationClip currentClip;
	float clipTime;		// in frames
	int lastFrame;		// frames up to this one have had their events (Loop: counts on past the clip's end)
	bool playing;
	int playCount;		// bumped by Play/Stop so an update notices a handler that changed the animation
	Dictionary<string, tk2dSpriteAnimationClip> blankClips;

	public tk2dSpriteAnimation Library
	{
		get { return library; }
		set { library = value; }
	}

	public tk2dBaseSprite Sprite
	{
		get
		{
			if (sprite == null)
			{
				sprite = GetComponent<tk2dBaseSprite>();
				if (sprite == null) sprite = gameObject.AddComponent<tk2dSprite>();
			}
			return sprite;
		}
	}

	public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }

	public float ClipTimeSeconds
	{
		get { return currentClip == null || currentClip.fps <= 0f ? 0f : clipTime / currentClip.fps; }
	}

	public bool IsPlaying(string name)
	{
		return playing && currentClip != null && currentClip.name == name;
	}

	// Play and PlayFrom(0) leave a clip that is already playing running (as tk2d does); PlayFromFrame always restarts.
	public void Play() { PlayFromTime(CurrentOrDefaultClip(), 0f); }
	public void Play(string name) { PlayFromTime(GetClip(name), 0f); }
	public void PlayFrom(float clipStartTime) { PlayFromTime(CurrentOrDefaultClip(), clipStartTime); }
	public void PlayFrom(string name, float clipStartTime) { PlayFromTime(GetClip(name), clipStartTime); }
	public void PlayFromFrame(int frame) { PlayFromFrame(CurrentOrDefaultClip(), frame); }
	public void PlayFromFrame(string name, int frame) { PlayFromFrame(GetClip(name), frame); }

	// Shows that frame of the current clip and fires its event (as tk2d does).
	public void SetFrame(int frame)
	{
		if (currentClip == null) currentClip = CurrentOrDefaultClip();
		int count = FrameCount(currentClip);
		if (count == 0) return;
		frame = Math.Max(0, Math.Min(frame, count - 1));
		clipTime = frame;
		lastFrame = frame;
		FireEvent(frame);
	}

	public void Stop()
	{
		playing = false;
		playCount++;
	}

	public void StopAndResetFrame()
	{
		Stop();
		clipTime = 0f;
		lastFrame = 0;
	}

	public void UpdateAnimation(float deltaTime)
	{
		if (!playing || currentClip == null) return;
		tk2dSpriteAnimationClip clip = currentClip;
		int count = FrameCount(clip);
		if (count == 0)
		{
			Complete(clip);
			return;
		}
		int mark = playCount;
		clipTime += deltaTime * clip.fps;
		int reached = (int)Math.Floor(clipTime);
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
		{
			while (lastFrame < reached)
			{
				lastFrame++;
				FireEvent(lastFrame % count);
				if (mark != playCount) return;
			}
			while (clipTime >= count)
			{
				clipTime -= count;
				lastFrame -= count;
			}
			return;
		}
		int last = Math.Min(reached, count - 1);
		while (lastFrame < last)
		{
			lastFrame++;
			FireEvent(lastFrame);
			if (mark != playCount) return;
		}
		if (clipTime >= count)
		{
			clipTime = count;
			Complete(clip);
		}
	}

	public virtual void LateUpdate()
	{
		UpdateAnimation(Time.deltaTime);
	}

	tk2dSpriteAnimationClip GetClip(string name)
	{
		tk2dSpriteAnimationClip clip = library == null ? null : library.GetClipByName(name);
		if (clip != null) return clip;
		return BlankClip(name);
	}

	tk2dSpriteAnimationClip CurrentOrDefaultClip()
	{
		if (currentClip != null) return currentClip;
		if (library != null && library.clips != null && library.clips.Length > 0 && library.clips[0] != null) return library.clips[0];
		return BlankClip("");
	}

	// One blank clip per missing name, so playing it again while it plays is the same clip.
	tk2dSpriteAnimationClip BlankClip(string name)
	{
		if (blankClips == null) blankClips = new Dictionary<string, tk2dSpriteAnimationClip>();
		tk2dSpriteAnimationClip clip;
		if (blankClips.TryGetValue(name, out clip)) return clip;
		clip = new tk2dSpriteAnimationClip();
		clip.name = name;
		clip.wrapMode = tk2dSpriteAnimationClip.WrapMode.Once;
		blankClips[name] = clip;
		return clip;
	}

	static int FrameCount(tk2dSpriteAnimationClip clip)
	{
		return clip == null || clip.frames == null ? 0 : clip.frames.Length;
	}

	void PlayFromTime(tk2dSpriteAnimationClip clip, float seconds)
	{
		if (seconds == 0f && playing && clip == currentClip) return;
		PlayFromFrame(clip, 0);
		clipTime = seconds * clip.fps;
		int count = FrameCount(clip);
		if (count > 0 && clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop) clipTime %= count;
		lastFrame = (int)Math.Floor(clipTime) - 1;
	}

	// The start frame's event fires at the next update, so a handler assigned right after Play gets it.
	void PlayFromFrame(tk2dSpriteAnimationClip clip, int frame)
	{
		currentClip = clip;
		int count = FrameCount(clip);
		frame = count == 0 ? 0 : Math.Max(0, Math.Min(frame, count - 1));
		clipTime = frame;
		lastFrame = frame - 1;
		playing = true;
		playCount++;
	}

	void FireEvent(int frame)
	{
		tk2dSpriteAnimationFrame f = currentClip.frames[frame];
		if (f == null || !f.triggerEvent) return;
		Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> handler = AnimationEventTriggered;
		if (handler != null) handler(this, currentClip, frame);
	}

	void Complete(tk2dSpriteAnimationClip clip)
	{
		playing = false;
		playCount++;
		Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> handler = AnimationCompleted;
		if (handler != null) handler(this, clip);
	}
}

// Animates with unscaled time, so UI animations run while the game is paused (Time.timeScale = 0).
public class tk2dUISpriteAnimator : tk2dSpriteAnimator
{
	public override void LateUpdate()
	{
		UpdateAnimation(Time.unscaledDeltaTime);
	}
}
