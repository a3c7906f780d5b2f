/*
 * Describes an audio source by sample rate, sample count and channel count, and must be
 * disposable.
 */
namespace NatCorderU.Core {

	using System;

    public interface IAudioSource : IDisposable {
        int sampleRate { get; }
        int sampleCount { get; }
        int channelCount { get; }
	}
}
