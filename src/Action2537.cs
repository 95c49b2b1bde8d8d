/// <summary>
/// Plays the audio clip named by the response string through AudioManager; actionResult is never
/// assigned, so GetResponseData returns null.
/// </summary>
public class Action2537 : GameAction
{
	private ActionResult actionResult = null;

	public Action2537() : base(2537)
	{
	}

	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}

	protected override void DecodePackage(NetReader reader)
	{
		AudioManager.PlayAudio(reader.readString(), false, null, 0, null, null, false);
	}

	public override ActionResult GetResponseData()
	{
		return this.actionResult;
	}
}
