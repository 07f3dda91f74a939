// A plain stand-in of the sign-in service behind the Unity engine's Social: it signs the local
// device in.
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
    }

    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(authenticated);
        }
    }
}
