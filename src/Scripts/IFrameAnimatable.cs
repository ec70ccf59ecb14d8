// An object whose anim code CodeAnimPump steps: a link of the pump's list.
public interface IFrameAnimatable
{
	bool StepAnimCode(float time);
	IFrameAnimatable prev_IFA { get; set; }
	IFrameAnimatable next_IFA { get; set; }
}
