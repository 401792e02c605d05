/*
 * An action task that assigns stringB's value to the blackboard string stringA, ends at once, and
 * shows the assignment as its info text.
 */
using UnityEngine;


    [Category("✫ Blackboard")]
    [Description("Set a blackboard string variable")]
    public class SetString : ActionTask
    {
        public BBString stringA = new BBString(){blackboardOnly = true};
        public BBString stringB;

        protected override string info
        {
            get { return "Set " + stringA + " = " + stringB; }
        }

        protected override void OnExecute()
        {
            stringA.value = stringB.value;
            EndAction();
        }
    }
