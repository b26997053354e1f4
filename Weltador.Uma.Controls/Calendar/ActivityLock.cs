/*
 * Counts outstanding disposable tokens and runs a callback when the count falls to zero.
 * GetLockToken adds a new Token to a shared list under a lock and returns it; disposing that token
 * removes it from the list and, if the list is then empty, invokes OnRelease.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Weltador.Uma.Controls.Calendar
{
    public class ActivityLock
    {
        public ActivityLock()
        {
        }

        public ActivityLock(Action onRelease)
        {
            OnRelease = onRelease;
        }

        public Action OnRelease { get; set; }

        public int Depth { get { return Tokens.Count(); } }

        public bool IsLocked { get { return Depth > 0; } }

        private readonly List<Token> Tokens = new List<Token>();

        public IDisposable GetLockToken()
        {
            var token = new Token();
            token.OnRelease = () => Release(token);
            lock (Tokens)
            {
                Tokens.Add(token);
            }
            return token;
        }

        private void Release(Token token)
        {
            lock (Tokens)
            {
                Tokens.Remove(token);
                if (!IsLocked)
                {
                    OnRelease?.Invoke();
                }
            }
        }

        public class Token : IDisposable
        {
            internal Token()
            {
            }

            internal Action OnRelease { get; set; }

            public void Dispose()
            {
                OnRelease?.Invoke();
                // Clearing the callback makes a second Dispose do nothing, so each token is
                // removed and counted only once.
                OnRelease = null;
            }
        }
    }
}
