/*
 * An action task that sets the blackboard GameObject list variable valueA from valueB's value,
 * ends at once, and shows the assignment as its info text.
 */
using UnityEngine;


    [Category("✫ Blackboard")]
    [Description("Set a blackboard GameObject list variable")]
    public class SetGameObjectList : ActionTask
    {
        public BBGameObjectList valueA = new BBGameObjectList(){blackboardOnly = true};
        public BBGameObjectList valueB;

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
