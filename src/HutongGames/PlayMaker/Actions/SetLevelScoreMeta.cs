/*
 * A PlayMaker action that, on entering its state, sends a float variable's value to Everyplay as
 * "score" metadata.
 */
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Everyplay")]
	[Tooltip("Sets the level score meta data")]
	public class SetLevelScoreMeta : FsmStateAction
	{
		[RequiredField]
		[UIHint(UIHint.Variable)]
		[Tooltip("Where to store the result")]
		public FsmFloat levelScore;

		public override void OnEnter()
		{
			global::Everyplay.SetMetadata("score", levelScore.Value);
			// Finishes in the same frame, so the action does no per-frame work.
			Finish();
		}
	}
}
