using UnityEngine;

namespace SyreVik.Framework
{
    /// <summary>
    /// Base of the framework components that GameManager.GetFramework keeps on the GameManager
    /// object (one of each type, living across scenes).
    /// </summary>
    public abstract class GameFramework : MonoBehaviour
    {
    }
}
