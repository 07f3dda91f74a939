using UnityEngine;
using UnityEngine.UI;

namespace FreeCell
{
    /// <summary>
    /// Holds no behaviour of its own.
    /// </summary>
    public class drawOption : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
