/*
 * An action task that draws a random float between two bound limits and stores it in a blackboard
 * float, finishing in the same call.
 */
using UnityEngine;

using Random = UnityEngine.Random;

    [Category("✫ Blackboard")]
    [Description("Set a blackboard float variable at random between min and max value")]
    public class SetFloatRandom: ActionTask 
    {

        public BBFloat minValue;
        public BBFloat maxValue;
    	
        public BBFloat setValue = new BBFloat(){blackboardOnly = true};

    	protected override string info 
        {
    		get { return "Set " + setValue + " Random(" + minValue + ", " + maxValue + ")";}
    	}

        protected override void OnExecute()
        {
            // The float overload of Random.Range includes both ends, so min 1 and max 3 can give
            // 1, 3 or anything between.
            setValue.value = Random.Range(minValue.value, maxValue.value);
            EndAction();
        }
    }
