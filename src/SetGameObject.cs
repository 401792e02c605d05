/*
 * An action task that assigns the GameObject held by valueB to the blackboard variable valueA,
 * ends at once, and shows the assignment as its info text.
 */
using UnityEngine;


    [Category("✫ Blackboard")]
    [Description("Set a blackboard GameObject variable")]
    public class SetGameObject : ActionTask
    {
        public BBGameObject valueA = new BBGameObject(){blackboardOnly = true};
        public BBGameObject valueB;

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
