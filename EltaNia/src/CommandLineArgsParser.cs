/*
 * Wraps each raw command-line string in an argument object so callers can find a switch by exact,
 * case-sensitive text and then walk to the values after it. The parser builds one list and gives
 * that same list to every argument along with its position. Next, Previous and Take are therefore
 * plain index lookups into the shared list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EltaNia
{
    public class CommandLineArgument
    {
        List<CommandLineArgument> argsList;

        int index;
        string argValue;

        /// <summary>
        /// Only the parser creates arguments; args must be the list that holds this item at
        /// position index, or Next and Previous return the wrong neighbours.
        /// </summary>
        internal CommandLineArgument(List<CommandLineArgument> args, int index, string argument)
        {
            argsList = args;
            this.index = index;
            argValue = argument;
        }

        public CommandLineArgument Next
        {
            get
            {
                // Returns null for the last item, so callers check before reading the value after
                // a switch.
                if (index < argsList.Count - 1)
                {
                    return argsList[index + 1];
                }
                return null;
            }
        }

        public CommandLineArgument Previous
        {
            get
            {
                if (index > 0)
                {
                    return argsList[index - 1];
                }
                return null;
            }
        }

        public CommandLineArgument Take()
        {
            return Next;
        }

        /// <summary>
        /// Collects up to count following arguments and stops early at the end of the list. For the
        /// arguments "-a 1 2", Take(5) on "-a" yields "1" and "2"; a count of zero or less yields
        /// an empty list.
        /// </summary>
        public IEnumerable<CommandLineArgument> Take(int count)
        {
            var parameters = new List<CommandLineArgument>();
            CommandLineArgument parameter = this;
            for (int i = 0; i < count; i++)
            {
                var next = parameter.Next;
                if (next == null)
                {
                    break;
                }
                parameters.Add(next);
                parameter = next;
            }
            return parameters;
        }

        public static implicit operator string(CommandLineArgument argument)
        {
            return argument.argValue;
        }

        public override string ToString()
        {
            return argValue;
        }
    }

    public class CommandLineArgsParser
    {
        private List<CommandLineArgument> argsList;

        public CommandLineArgsParser(string[] args)
        {
            argsList = new List<CommandLineArgument>();
            for (int i = 0; i < args.Length; i++)
            {
                argsList.Add(new CommandLineArgument(argsList, i, args[i]));
            }
        }

        public static CommandLineArgsParser Parse(string[] args)
        {
            return new CommandLineArgsParser(args);
        }

        /// <summary>
        /// Returns the first exact match, or null when the name is absent.
        /// </summary>
        public CommandLineArgument GetArgs(string name)
        {
            return argsList.FirstOrDefault(p => (string)p == name);
        }

        public bool Contain(string name)
        {
            return argsList.Count(p => ((string)p == name)) > 0;
        }
    }
}
