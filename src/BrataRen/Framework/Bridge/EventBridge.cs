/*
 * Lets callers publish and listen for GameEvent and HeroEvent values through EventDispatcher,
 * which works with string event names. Each overload turns the enum into its member name with
 * ToString and forwards it, along with the parameters or handler, unchanged. As a result, a
 * GameEvent and a HeroEvent with the same member name map to the same dispatcher key.
 */
using System.Collections.Generic;
using BrataRen.Bounzy;
using BrataRen.Framework.Core.EventSystem;
using BrataRen.Framework.Services.Advertising;
using UnityEngine;

namespace BrataRen.Framework.Bridge
{
    internal static class EventBridge
    {
        #region Public functions
        /// <summary>
        /// Parameters default to null and are passed on as-is, so a call without them forwards null
        /// to the dispatcher.
        /// </summary>
        public static void PublishEvent(GameEvent anEvent , Dictionary<string,object> parameters = null)
        {
            EventDispatcher.DispatchEvent(anEvent.ToString(),parameters);
        }
        
        public static void PublishEvent(HeroEvent anEvent, Dictionary<string, object> parameters = null)
        {
            EventDispatcher.DispatchEvent(anEvent.ToString(), parameters);
        }
        
        public static void AddListener(HeroEvent anEvent,EventDispatcher.EventDispatchAction dispatchAction)
        {
            EventDispatcher.AddEventListener(anEvent.ToString(),dispatchAction);
        }
        
        public static void AddListener(GameEvent anEvent, EventDispatcher.EventDispatchAction dispatchAction)
        {
            EventDispatcher.AddEventListener(anEvent.ToString(),dispatchAction);
        }
        
        /// <summary>
        /// Builds the key the same way AddListener does, so the enum value and handler must match
        /// the ones used when adding for the removal to target that entry.
        /// </summary>
        public static void RemoveListener(HeroEvent anEvent, EventDispatcher.EventDispatchAction dispatchAction)
        {
            EventDispatcher.RemoveEventListener(anEvent.ToString(),dispatchAction);
        }
        
        public static void RemoveListener(GameEvent anEvent, EventDispatcher.EventDispatchAction dispatchAction)
        {
            EventDispatcher.RemoveEventListener(anEvent.ToString(),dispatchAction);
        }
        #endregion
    }
}
