/// <summary>
/// Enums for music playback state, repeat mode and shuffle mode, each numbered from zero.
/// </summary>
public enum MP_MusicPlaybackState {
	Stopped,
	Playing,
	Paused,
	MPMInterrupted,
	SeekingForward,
	SeekingBackward
};

public enum MP_MusicRepeatMode {
	Default,
	None, 
	One,
	All
};

public enum MP_MusicShuffleMode {
	Default,
	Off,
	Songs,
	Albums
};
