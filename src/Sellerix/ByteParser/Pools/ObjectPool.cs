/*
 * Thread-safe pool backed by a ConcurrentQueue. GetObject reuses a queued object or makes a new
 * one with the generator. PutObject first runs the reset action and then queues the object again.
 */
using System;
using System.Collections.Concurrent;

namespace Sellerix.ByteParser.Pools {
    internal class ObjectPool<T> : IDisposable where T : System.IDisposable {
        private readonly ConcurrentQueue<T> _objects;
        private readonly Func<T>            _objectGenerator;
        private readonly Action<T>          _objectBeforePush;

        protected ObjectPool(Func<T> objectGenerator, Action<T> objectBeforePush) {
            _objectGenerator  = objectGenerator ?? throw new ArgumentNullException(nameof(objectGenerator));
            _objectBeforePush = objectBeforePush ?? throw new ArgumentNullException(nameof(objectBeforePush));
            _objects          = new ConcurrentQueue<T>();
        }

        public T GetObject() {
            return _objects.TryDequeue(out T obj) ? obj : _objectGenerator.Invoke();
        }

        public void PutObject(T item) {
            _objectBeforePush.Invoke(item);
            _objects.Enqueue(item);
        }

        /// <summary>
        /// Only objects that are in the queue at this moment are disposed; objects that are still
        /// borrowed are not tracked.
        /// </summary>
        public void Dispose() {
            foreach (T iDisposable in _objects) {
                iDisposable.Dispose();
            }
        }
    }
}
