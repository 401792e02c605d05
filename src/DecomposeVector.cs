/*
 * An action task that splits one vector value into its x, y and z components, writes each to its
 * own float variable, and ends right after the three writes.
 */
using UnityEngine;

using Random = UnityEngine.Random;

    [Category("✫ Blackboard")]
    [Description("Create up to 3 floats from a Vector and save them to blackboard")]
    public class DecomposeVector: ActionTask {

        public BBVector targetVector;
        
        /// <summary>
        /// The outputs are created with blackboardOnly set, unlike targetVector, so the results
        /// land in blackboard variables.
        /// </summary>
        public BBFloat x = new BBFloat() { blackboardOnly = true };
        public BBFloat y = new BBFloat() { blackboardOnly = true };
        public BBFloat z = new BBFloat() { blackboardOnly = true };

    	protected override string info {
    		get {return "Decompose Vector " + targetVector;}
    	}

        protected override void OnExecute()
        {
            x.value = targetVector.value.x;
            y.value = targetVector.value.y;
            z.value = targetVector.value.z;
            EndAction();
        }
    }
