using UnityEngine;
namespace BalsaCore
{
    /// <summary>
    /// Holds a fob file path and the folder where an object created from it will be placed.
    /// </summary>
    public class AFKey : MonoBehaviour
    {
        /// <summary>
        /// A path to the Fob representing this placer.
        /// </summary>
        public string fobFile;
        /// <summary>
        /// When making a new object via fob creation, the spot where you want the newly made object
        /// to go. If there's something already there, it'll get overwritten.
        /// Only folder path, NOT .prefab file path !!
        /// </summary>
        public string assetPath;
    }
}
