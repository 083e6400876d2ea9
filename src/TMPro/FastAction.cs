/*
 * Keeps an ordered, duplicate-free set of callbacks taking zero, one or two arguments, and invokes
 * them in the order they were added. Each class pairs a LinkedList that holds the call order with
 * a Dictionary from each delegate to its node. The Dictionary lets Add reject duplicates and lets
 * Remove unlink a node without scanning the list. Both structures must change together, and Call
 * walks only the list.
 */
using System;
using System.Collections.Generic;


// The following implements a custom delegate system where the order of execution of the delegates registered are preserved.
// This event system maintains its order of execution. 
namespace TMPro
{
    public class FastAction
    {
        /// <summary>
        /// Holds the invocation order; appending keeps the earliest-added delegates first.
        /// </summary>
        private LinkedList<Action> delegates = new LinkedList<Action>();

        /// <summary>
        /// Maps each registered delegate to its node. Delegates compare by target and method, so a
        /// new delegate for the same method on the same object counts as a duplicate.
        /// </summary>
        private Dictionary<Action, LinkedListNode<Action>> lookup = new Dictionary<Action, LinkedListNode<Action>>();

        public void Add(Action rhs)
        {
            // A second Add of an equal delegate is ignored, so the delegate stays at its first
            // position and runs once per Call.
            if (lookup.ContainsKey(rhs))
                return;

            var node = delegates.AddLast(rhs);
            lookup[rhs] = node;
        }

        public void Remove(Action rhs)
        {
            LinkedListNode<Action> node;
            // Removing a delegate that was never registered does nothing.
            if (lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }
        }

        public void Call()
        {
            var current = delegates.First;
            while (current != null)
            {
                // Next is read after each call. A delegate added during Call is appended and still
                // runs in this pass, but a delegate that removes itself ends the pass, because a
                // removed node's Next is null.
                current.Value();
                current = current.Next;
            }
        }
    }

    /// <summary>
    /// Uses the same structure and rules as FastAction, passing one argument to each delegate.
    /// </summary>
    public class FastAction<A>
    {
        private LinkedList<Action<A>> delegates = new LinkedList<Action<A>>();

        private Dictionary<Action<A>, LinkedListNode<Action<A>>> lookup = new Dictionary<Action<A>, LinkedListNode<Action<A>>>();

        public void Add(Action<A> rhs)
        {
            if (lookup.ContainsKey(rhs))
                return;

            var node = delegates.AddLast(rhs);
            lookup[rhs] = node;
        }

        public void Remove(Action<A> rhs)
        {
            LinkedListNode<Action<A>> node;
            if (lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }

        }

        public void Call(A a)
        {
            var current = delegates.First;
            while (current != null)
            {
                current.Value(a);
                current = current.Next;
            }
        }
    }

    /// <summary>
    /// Uses the same structure and rules as FastAction, passing two arguments to each delegate.
    /// </summary>
    public class FastAction<A, B>
    {
        private LinkedList<Action<A, B>> delegates = new LinkedList<Action<A, B>>();

        private Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>> lookup = new Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>>();

        public void Add(Action<A, B> rhs)
        {
            if (lookup.ContainsKey(rhs))
                return;

            var node = delegates.AddLast(rhs);
            lookup[rhs] = node;
        }

        public void Remove(Action<A, B> rhs)
        {
            LinkedListNode<Action<A, B>> node;
            if (lookup.TryGetValue(rhs, out node))
            {
                lookup.Remove(rhs);
                delegates.Remove(node);
            }

        }

        public void Call(A a, B b)
        {
            var current = delegates.First;
            while (current != null)
            {
                current.Value(a, b);
                current = current.Next;
            }
        }
    }
}
