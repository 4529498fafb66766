/*
 * Creates Specialist instances through one shared factory instance. Each new specialist gets a
 * fresh GUID identifier, revision 1, an unlocked state, a new absolute statistics object, and its
 * own clones of a route graph and a prompt graph. One Create overload takes the usage and graphs
 * directly, and the other copies them from an existing specialist.
 */
using Quavito.Hematology.CommonTypes;
using System;

namespace Quavito.Hematology.CoreDomains
{
    public class SpecialistFactory : ISpecialistFactory
    {
        /// <summary>
        /// The constructor is private, so Instance is the only way to obtain the factory.
        /// </summary>
        private SpecialistFactory()
        {

        }

        public static SpecialistFactory Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Both graphs are required, and the specialist stores the objects returned by Clone()
        /// instead of the arguments themselves.
        /// </summary>
        public ISpecialist Create(SpecialistUsage usage, RuleRouteGraph graph, RuleRouteGraph promptGraph)
        {
            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }
            if (promptGraph == null)
            {
                throw new ArgumentNullException("promptGraph");
            }
            Specialist newSpecialist = new Specialist(GuidCreator.NewGuid().ToString())
            {
                Usage = usage,
                GraphRevisionInternal = 1,
                GraphInternal = (RuleRouteGraph)graph.Clone(),
                PromptGraphInternal = (RuleRouteGraph)promptGraph.Clone(),
                IsLockedInternal = false,
                GraphAbsoluteStat = new RuleGraphAbsoluteStat()
            };
            return newSpecialist;
        }

        /// <summary>
        /// Builds a new specialist rather than a copy: only usage and the two graphs carry over,
        /// while the ID, revision, lock state and statistics start afresh, as in the other
        /// overload.
        /// </summary>
        public ISpecialist Create(ISpecialist src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            Specialist newSpecialist = new Specialist(GuidCreator.NewGuid().ToString())
            {
                Usage = src.Usage,
                GraphRevisionInternal = 1,
                GraphInternal = (RuleRouteGraph)src.RouteGraph.Clone(),
                PromptGraphInternal = (RuleRouteGraph)src.PromptGraph.Clone(),
                IsLockedInternal = false,
                GraphAbsoluteStat = new RuleGraphAbsoluteStat()
            };
            return newSpecialist;
        }

        /// <summary>
        /// Built by the static initializer before Instance is first read.
        /// </summary>
        private static SpecialistFactory instance = new SpecialistFactory();

    }
}
