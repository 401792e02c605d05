/*
 * An action task that doubles the float in valueB and writes the result to valueA, so 3.5 becomes
 * 7, then ends with success; its info text is empty.
 */
using UnityEngine;


    [Category("✫ Blackboard")]
    [Description("Set a blackboard float variable")]
    public class SetFloatWithAlgorithm : ActionTask
    {
        public BBFloat valueA = new BBFloat(){blackboardOnly = true};
        public BBFloat valueB = new BBFloat(){blackboardOnly = true};

        protected override string info
        {
            get { return string.Empty; }
        }

        protected override void OnExecute()
        {
            valueA.value = ( valueB.value ) * 2;

            EndAction(true);
        }
    }
