/*
 * An action task that assigns valueB's vector to the blackboard vector valueA, ends at once, and
 * shows the assignment as its info text.
 */
using UnityEngine;

using Random = UnityEngine.Random;

    [Category("✫ Blackboard")]
    [Description("Set a blackboard Vector3 variable")]
    public class SetVector3 : ActionTask {
    	
        public BBVector valueA = new BBVector(){blackboardOnly = true};
        public BBVector valueB;

    	protected override string info {
    		get {return "Set " + valueA + " = " + valueB;}
    	}

        protected override void OnExecute()
        {
            valueA.value = valueB.value;
            EndAction();
        }
    }
