using System.Collections.Generic;
using UnityEngine;

namespace ZOMBIE_PATH
{
    /// <summary>
    /// The points of a path, in walking order.
    /// </summary>
    public class ZombiePath : MonoBehaviour
    {
        public List<Vector3> nodeList = new List<Vector3>();
    }
}
