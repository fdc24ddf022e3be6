/*
 * Turns a template with {name} placeholders into a regex with named groups, matches it against an
 * input string, and stores each placeholder's captured text under its name. Setting Pattern or
 * Input rebuilds the entries, but only once both are non-empty. Existing entries are overwritten
 * rather than cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SYTAREX.Services
{
    public class PatternMatcherDictionary : Dictionary<String, String>
    {
        private String _pattern;

        private String _input;

        /// <summary>
        /// Adds no entries until Input is also set.
        /// </summary>
        public PatternMatcherDictionary(String pattern)
        {
            _pattern = pattern;
        }

        public PatternMatcherDictionary(String pattern, String input)
        {
            _pattern = pattern;
            _input = input;
            BuildKeyValuePairs();
        }

        public String Pattern
        {
            get
            {
                return _pattern;
            }
            set
            {
                _pattern = value;
                BuildKeyValuePairs();
            }
        }

        public String Input
        {
            get
            {
                return _input;
            }
            set
            {
                _input = value;
                BuildKeyValuePairs();
            }
        }

        private void BuildKeyValuePairs()
        {

            if (String.IsNullOrEmpty(_pattern) || String.IsNullOrEmpty(_input)) return;

            var keys = new List<string>();

            // Gets/sets parameters
            const string parMatch = "(\\{.+?})";
            var regxPar = new Regex(parMatch);
            var regexPattern = "";
            // Because the split pattern is a capturing group, placeholders stay as tokens of their
            // own: "/u/{id}/x" gives "/u/", "{id}" and "/x".
            var tokens = new List<string>(Regex.Split(_pattern, parMatch));
            // Depending on the way you call regex, the first or last entry
            // will be blank (""), see: http://stackoverflow.com/questions/7718385/split-by-regex-pattern-but-leave-separators-in-place-c-sharp
            if (String.IsNullOrEmpty(tokens[0])) tokens.RemoveAt(0);
            var lastIndex = tokens.Count - 1;
            if (String.IsNullOrEmpty(tokens[lastIndex])) tokens.RemoveAt(lastIndex);
            foreach (var option in tokens)
            {
                // Only a placeholder that is the very last token gets a greedy group, so a
                // template ending in literal text keeps every group lazy.
                if (regxPar.IsMatch(option))
                {
                    // Strips the braces, so "{id}" becomes the group name "id".
                    var key = option.Substring(1, option.Length - 2);
                    // Make the last matching group greedy!
                    if (option == tokens.Last())
                        regexPattern += "(?<" + key + ">.+)";
                    else
                        regexPattern += "(?<" + key + ">.+?)";
                    keys.Add(key);
                }
                else
                {
                    regexPattern += option;
                }
            }

            var match = Regex.Match(_input, regexPattern);

            foreach (var key in keys)
            {
                // If the input does not match, each group's Value is empty, so every key is stored
                // as "".
                this[key] = match.Groups[key].Value;
            }

        }
    }
}
