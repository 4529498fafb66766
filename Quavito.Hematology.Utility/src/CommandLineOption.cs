/*
 * Splits a command-line argument array into option groups: each token starting with a slash opens
 * a group and collects the following non-slash tokens as its arguments, while each token before
 * the first option becomes its own group with an empty option name. Parse drives the static
 * readers with one shared index that each reader advances, and ReadArgument looks values up in the
 * resulting list. Equality compares the option name and the ordered arguments.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;


namespace Quavito.Hematology.Utility
{
    public class CommandLineOption : IEquatable<CommandLineOption>
    {
        public CommandLineOption()
        {
        }

        /// <summary>
        /// Copies the given arguments into a new list, so later changes to the params array do not
        /// reach this instance.
        /// </summary>
        public CommandLineOption(string srcOption, params string[] srcArguments)
        {
            if (srcOption == null)
            {
                throw new ArgumentNullException("srcOption");
            }

            if (srcArguments == null)
            {
                throw new ArgumentNullException("srcArguments");
            }

            option = srcOption;
            arguments = new List<string>(srcArguments);
        }

        public string Option
        {
            get { return option; }
        }

        /// <summary>
        /// Returns the instance's own list, not a copy, so changes made through it alter equality
        /// and ToString.
        /// </summary>
        public List<string> Arguments
        {
            get { return arguments; }
        }

        public static List<CommandLineOption> Parse(string[] args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            var options = new List<CommandLineOption>();
            int index = 0;

            // Each pass consumes at least one token, so the loop ends; for example ["a", "/x",
            // "1", "2", "/y"] gives ("", [a]), ("/x", [1, 2]) and ("/y", []).
            while (index < args.Length)
            {
                ReadCommondLineOption(options, args, ref index);
            }

            return options;
        }

        /// <summary>
        /// The option name must include the leading slash, because stored names keep it; the match
        /// is exact and only the first group with that name is read.
        /// </summary>
        public static string ReadArgument(IList<CommandLineOption> options, string option, int index)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            if (String.IsNullOrEmpty(option))
            {
                throw new ArgumentNullException("option");
            }

            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            var findOption = options.FirstOrDefault(o => o.option == option);

            // A missing option and an out-of-range index both yield an empty string rather than an
            // exception, so callers cannot tell them apart from an empty argument.
            if (findOption == null)
            {
                return String.Empty;
            }

            var arguments = findOption.arguments;

            if (index >= arguments.Count)
            {
                return String.Empty;
            }

            return arguments[index];
        }

        static void ReadCommondLineOption(List<CommandLineOption> options, string[] args, ref int index)
        {
            CommandLineOption commandLineOption = ReadFirstToken(args, ref index);

            ReadFollowingArguments(commandLineOption, args, ref index);

            options.Add(commandLineOption);
        }

        /// <summary>
        /// Advances the index past one token, which becomes the option name if it starts with a
        /// slash and otherwise the sole argument of an unnamed group.
        /// </summary>
        static CommandLineOption ReadFirstToken(string[] args, ref int index)
        {
            if (index < 0 || index >= args.Length)
            {
                return null;
            }

            var commmandLineOption = new CommandLineOption();
            String firstToken = args[index];

            ++index;

            if (IsOption(firstToken))
            {
                commmandLineOption.option = firstToken;
            }
            else
            {
                commmandLineOption.arguments.Add(firstToken);
            }

            return commmandLineOption;
        }

        static void ReadFollowingArguments(CommandLineOption option, string[] args, ref int index)
        {
            // Unnamed groups keep exactly one bare token and take no following arguments, so each
            // leading bare token ends up in a group of its own.
            bool shouldSkip = String.IsNullOrEmpty(option.option);

            if (shouldSkip)
            {
                return;
            }

            while (index < args.Length)
            {
                String argument = args[index];

                // Stops without advancing, leaving the next option for the following
                // ReadCommondLineOption call.
                if (IsOption(argument))
                {
                    break;
                }

                option.arguments.Add(argument);

                ++index;
            }
        }

        static bool IsOption(string token)
        {
            return token.StartsWith(OptionStart);
        }

        public static bool operator ==(CommandLineOption obj1, CommandLineOption obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(CommandLineOption obj1, CommandLineOption obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public bool Equals(CommandLineOption other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return option == other.option && arguments.SequenceEqual(other.arguments);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as CommandLineOption);
        }

        /// <summary>
        /// Hashes only the option name, which stays consistent with Equals because equal instances
        /// always share that name.
        /// </summary>
        public override int GetHashCode()
        {
            return option.GetHashCode();
        }

        public override string ToString()
        {
            // For option /x with arguments 1 and 2 this gives CommandLineOption(/x 1 2); an
            // unnamed group's text starts with a space.
            return String.Format(CultureInfo.CurrentCulture, "CommandLineOption({0})", option + " " + String.Join(" ", arguments));
        }

        const string OptionStart = "/";
        string option = string.Empty;
        List<string> arguments = new List<string>();
    }
}
