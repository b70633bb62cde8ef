/*
 * Declares what a custom event receiver offers: checking and receiving named events with an origin
 * point, reporting its subscriptions, and registering itself.
 */
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

namespace DarkTonic.MasterAudio {
    public interface ICustomEventReceiver {
        void CheckForIllegalCustomEvents();
        void ReceiveEvent(string customEventName, Vector3 originPoint);
        bool SubscribesToEvent(string customEventName);
        void RegisterReceiver();
        void UnregisterReceiver();
        IList<AudioEventGroup> GetAllEvents();
    }
}
