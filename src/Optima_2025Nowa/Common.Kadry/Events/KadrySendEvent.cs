/*
 * Carries a log message and its kind to KadrySendEventHandler subscribers; the kind is logger
 * unless the two-argument constructor sets another.
 */
using Common.Enums;
using System;

namespace Common.Kadry.Events
{
    public class KadrySendEvent : EventArgs
    {
        public KadrySendEventType KadrySendEventType { get; private set; } = KadrySendEventType.logger;
        public string Msg { get; private set; } = string.Empty;

        public KadrySendEvent(string msg)
        {
            Msg = msg;
        }

        /// <summary>
        /// Chains to the one-argument constructor, so Msg is set before the kind.
        /// </summary>
        public KadrySendEvent(string msg, KadrySendEventType kadrySendEventType) : this(msg)
        {
            KadrySendEventType = kadrySendEventType;
        }
    }

    public delegate void KadrySendEventHandler(object sender, KadrySendEvent e);
}
