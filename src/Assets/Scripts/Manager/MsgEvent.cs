/*
 * A publish/subscribe hub keyed by Enum_EvenKey: callers register handlers per key, SendMessage
 * calls each handler for that key in registration order with the same KeyValuesUpdate, and
 * SceneControl clears all registrations whenever a scene unloads.
 */
using System.Collections.Generic;

namespace WELRINOR
{
    public delegate void DelMessageDelivery(KeyValuesUpdate kv);

    /// <summary>
    /// 消息中心
    /// </summary>
    public class MsgEvent
    {
        /// <summary>
        /// A key's list is created on first listen and is not removed when emptied; only
        /// ClearALLMsgListener drops keys.
        /// </summary>
        private Dictionary<Enum_EvenKey, List<DelMessageDelivery>> _DicMessages = new Dictionary<Enum_EvenKey, List<DelMessageDelivery>>();

        public void AddMsgListener(Enum_EvenKey messageType, DelMessageDelivery handler)
        {
            if (!_DicMessages.ContainsKey(messageType))
            {
                _DicMessages.Add(messageType, new List<DelMessageDelivery>());
            }
            // No duplicate check: adding the same handler twice makes it run twice per message.
            _DicMessages[messageType].Add(handler);
        }

        public void RemoveMsgListener(Enum_EvenKey messageType, DelMessageDelivery handler)
        {
            if (_DicMessages.ContainsKey(messageType))
            {
                // List.Remove drops only the first matching delegate, so a handler added twice
                // needs two removals.
                _DicMessages[messageType].Remove(handler);
            }
        }

        public void SendMessage(Enum_EvenKey messageType, KeyValuesUpdate kv)
        {
            if (_DicMessages.ContainsKey(messageType))
            {
                // Iterates a copy so a handler may add or remove listeners for this key during
                // dispatch; such changes take effect from the next message.
                foreach (DelMessageDelivery handler in _DicMessages[messageType].ToArray())
                {
                    handler(kv);
                }
            }
        }

        /// <summary>
        /// 场景切换时清空监听
        /// </summary>
        public void ClearALLMsgListener()
        {
            _DicMessages.Clear();
        }
    }

    /// <summary>
    /// 消息内容
    /// </summary>
    public class KeyValuesUpdate
    {
        public string Key { get; }
        public object Values { get; }

        public KeyValuesUpdate(string key, object values)
        {
            Key = key;
            Values = values;
        }
    }
}
