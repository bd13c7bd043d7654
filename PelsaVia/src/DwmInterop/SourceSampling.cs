namespace DwmInterop
{
	/// <summary>
	/// How DWM samples the source frames of a presentation (DWM_SOURCE_FRAME_SAMPLING).
	/// </summary>
	public enum SourceSampling
	{
		Point = 0,
		Coverage = 1
	}
}
