// Stand-in for PlayMaker, which is not on this machine: the action base, the float variable and the
// attributes that SetLevelScoreMeta uses.
using System;

namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        /// <summary>Read by the state machine: true once the action has finished.</summary>
        public bool Finished { get; private set; }

        public virtual void OnEnter()
        {
        }

        public void Finish() => Finished = true;
    }

    public class FsmFloat
    {
        public float Value;
    }

    public enum UIHint
    {
        Variable
    }

    public class ActionCategoryAttribute : Attribute
    {
        public ActionCategoryAttribute(string category)
        {
        }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string text)
        {
        }
    }

    public class RequiredFieldAttribute : Attribute
    {
    }

    public class UIHintAttribute : Attribute
    {
        public UIHintAttribute(UIHint hint)
        {
        }
    }
}
