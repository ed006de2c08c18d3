/*
 * Creates cost plugin models and keeps each one, and adds extension methods that flatten a tree
 * into a single sequence. CreateModel appends each new model to the instance's list before
 * returning it, so the list grows in creation order. The flattening methods are lazy iterators
 * that yield a node before all of its descendants.
 */
using System;
using System.Collections.Generic;
using Versus.Extensibility;

namespace Versus.Plugins.FdvPlugin
{
    public class FdvPluginComputer : IVersusStandardCostPluginComputer
    {
        /// <summary>
        /// Holds every model returned by CreateModel on this instance, in creation order.
        /// </summary>
        List<FdvPluginModel> _models;

        public FdvPluginComputer()
        {
            _models = new List<FdvPluginModel>();
        }

        public IVersusCostPluginCoreModel CreateModel()
        {
            var model = new FdvPluginModel();
            _models.Add(model);
            return model;
        }

        public void SetParameter(AutomatableParameter parameter, double val)
        {
            throw new NotImplementedException();
        }

        public double GetParameter(AutomatableParameter parameter)
        {
            throw new NotImplementedException();
        }
    }

    public static class LinqToHierarchical
    {
        /// <summary>
        /// Pre-order walk: the node comes first, then each child's whole subtree in turn. A null
        /// child sequence makes the node a leaf. The child function is called twice per node, once
        /// for the null check and once to enumerate.
        /// </summary>
        public static IEnumerable<T> FlattenHierarchy<T>(this T node, Func<T, IEnumerable<T>> getChildEnumerator)
        {
            yield return node;
            if (getChildEnumerator(node) != null)
            {
                foreach (T child in getChildEnumerator(node))
                    foreach (var flat in child.FlattenHierarchy(getChildEnumerator))
                        yield return flat;
            }
        }

        /// <summary>
        /// Concatenates the pre-order flattening of each root in input order, so for roots A and B
        /// all of A's subtree precedes B.
        /// </summary>
        public static IEnumerable<T> FlattenHierarchy<T>(this IEnumerable<T> nodes, Func<T, IEnumerable<T>> getChildEnumerator)
        {
            foreach (T node in nodes)
            {
                var flat = node.FlattenHierarchy(getChildEnumerator);
                foreach (var f in flat)
                    yield return f;
            }
        }
    }
}
