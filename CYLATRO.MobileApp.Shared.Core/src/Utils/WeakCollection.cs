/*
 * Keeps items through weak references, so holding them here does not keep them alive. Every
 * operation locks the internal list. Dead entries are skipped by lookups and are removed only by
 * GetLiveItems. Duplicates are allowed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CYLATRO.MobileApp.Shared.Core.Utils
{
    [ExcludeFromCodeCoverage]
    public sealed class WeakCollection<T> where T : class
    {
        private readonly List<WeakReference<T>> _list = new List<WeakReference<T>>();

        public List<T> GetLiveItems()
        {
            lock (_list)
            {
                var alive = new List<T>(_list.Count);

                // The live entries are compacted in place while order is kept.
                int writeIdx = 0;

                for (int readIdx = 0; readIdx < _list.Count; readIdx++)
                {
                    if (_list[readIdx].TryGetTarget(out var item))
                    {
                        alive.Add(item);

                        // For [A, dead, B], A stays at 0 and B moves to 1. writeIdx ends at 2, and
                        // the last slot is removed.
                        if (readIdx != writeIdx)
                            _list[writeIdx] = _list[readIdx];

                        writeIdx++;
                    }
                }

                _list.RemoveRange(writeIdx, _list.Count - writeIdx);

                return alive;
            }
        }

        public WeakCollection<T> GetSnapshot()
        {
            // The snapshot is filled while this lock is held. Its Add takes the snapshot's own
            // lock, a different object. Dead entries are not pruned here.
            var snapshot = new WeakCollection<T>();

            lock (_list)
            {
                for (int i = 0; i < _list.Count; i++)
                {
                    if (_list[i].TryGetTarget(out var item))
                    {
                        snapshot.Add(item);
                    }
                }
            }

            return snapshot;
        }

        public void Add(T item)
        {
            lock (_list)
            {
                _list.Add(new WeakReference<T>(item));
            }
        }

        public bool Remove(T item)
        {
            lock (_list)
            {
                // Comparison is by reference, and only the first match is removed.
                for (int i = 0; i < _list.Count; i++)
                {
                    if (_list[i].TryGetTarget(out var target) && ReferenceEquals(target, item))
                    {
                        _list.RemoveAt(i);
                        return true;
                    }
                }
            }

            return false;
        }

        public bool Contains(T item)
        {
            lock (_list)
            {
                for (int i = 0; i < _list.Count; i++)
                {
                    if (_list[i].TryGetTarget(out var target) && ReferenceEquals(target, item))
                        return true;
                }
            }

            return false;
        }

        public void Clear()
        {
            lock (_list)
            {
                _list.Clear();
            }
        }
    }
}
