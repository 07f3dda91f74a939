/*
 * Declares a Unity component with no members, so attaching it adds no behavior.
 */
using UnityEngine;
using WebSocketSharp;

namespace FreeCell
{

    public class FreeCellBehavior : MonoBehaviour
    {
    
            

    }
}
