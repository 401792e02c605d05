/*
 * An action task that assigns the component held by valueB to the blackboard variable valueA, ends
 * at once, and shows the assignment as its info text.
 */
using UnityEngine;


    [Category("✫ Blackboard")]
    [Description("Set a blackboard component variable")]
    public class SetComponent : ActionTask
    {
        public BBComponent valueA = new BBComponent(){blackboardOnly = true};
        public BBComponent valueB;

        protected override string info
        {
            get { return "Set " + valueA + " = " + valueB; }
        }

        protected override void OnExecute()
        {
            valueA.value = valueB.value;
            EndAction();
        }
    }
