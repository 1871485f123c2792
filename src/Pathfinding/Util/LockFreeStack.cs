using System.Threading;

namespace Pathfinding.Util {
	/** A stack which works fine with multiple threads without locking */
	public class LockFreeStack {
        public Path head;

        public LockFreeStack () {

        }

        public void Push (Path p) {
            while (true) {
                // Put head in p.next
                p.next = head;

                // Note: It is actually important to compare with p.next, that will detect if head is e.g A now, then B and then A again - Compare and swap
                Path prev = Interlocked.CompareExchange<Path> (ref head, p, p.next);
                // Compare and swap the value, try again if some other thread changed in the meantime
                if (prev == p.next) {
                    break;
                }
            }
        }

        /// <summary>
        /// Detaches the whole chain in one atomic swap and leaves the stack empty; returns null if
        /// nothing was pushed.
        /// </summary>
        public Path PopAll () {
            return Interlocked.Exchange<Path> (ref head, null);
        }
    }
}
