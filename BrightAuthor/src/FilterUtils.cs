/*
 * Splits a filter expression into tokens and then classifies those tokens by their keywords.
 * SplitFilter reads the text once, one character at a time. It keeps three flags: one for a quoted
 * literal, one for a bracketed name and one for an angle-bracket tag. It emits words, operators,
 * punctuation and whole literals as separate strings. GetExpressionType matches the keywords that
 * follow the first token against a fixed series of patterns, and GetOffset looks up a per-type
 * count in a table, giving -1 for types the table lacks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace BrightAuthor
{
    /// <summary>
    /// FilterUtils class.
    ///
    /// Manages the filter expressions classes.
    /// </summary>
    public static class FilterUtils
    {
        /// <summary>
        /// Accepts one or more characters, none of them a backslash, slash, colon, double quote,
        /// less-than, greater-than or vertical bar; an empty name fails because of the plus.
        /// </summary>
        private static bool IsValidTagName(string tagName)
        {
            return Regex.IsMatch(tagName, "^[^\\\\/:\"<>|]+$");
        }

        /// <summary>
        /// Returns the tokens of filter in order, and an empty string gives an empty array. For
        /// example, Name CONTAINS ANY ('a', 'b') yields Name, CONTAINS, ANY, the open parenthesis,
        /// 'a', the comma, 'b' and the close parenthesis. Quotes stay on their literals and spaces
        /// between tokens are dropped.
        /// </summary>
        public static string[] SplitFilter(string filter)
        {
            // parts collects finished tokens while sb holds the one being built; every flush adds
            // sb to parts and clears it.
            List<string> parts = new List<string>();
            StringBuilder sb = new StringBuilder();
            // True while inside a quoted literal; while it is set, every character except a lone
            // quote is appended unchanged.
            bool plurals = false;
            // Set by [ and by a < that starts a tag, and cleared by the matching ] or >; until
            // then every character joins the same token.
            bool insideBrackets = false;
            bool insideTag = false;
            char charN = 'N';
            char charQuote = '\'';
            char charBracket = '[';
            char charInvertedBracket = ']';
            char charLess = '<';
            char charGreather = '>';
            char charExclamation = '!';
            char charSpace = ' ';
            char charComma = ',';
            char charEqual = '=';
            char charOpenParenthesis = '(';
            char charCloseParenthesis = ')';
            char charDot = '.';

            for (int i = 0; i < filter.Length; i++)
            {
                // Positions outside the string read as a space, so at either end before and after
                // never match a quote, dot or equals sign.
                char before = ' ', after = ' ';
                char current = filter[i];
                if (i + 1 < filter.Length)
                {
                    after = filter[i + 1];
                }
                if (i - 1 > -1)
                {
                    before = filter[i - 1];
                }
                // Detect 2 single quotes in a row
                if ((current == charQuote && after == charQuote))
                {
                    // Two quotes together are kept as one unit, and the second is skipped with i++
                    // so they never flip plurals. Inside a literal, 'it''s' stays one token;
                    // outside one, '' is appended to the pending text.
                    sb.Append(current);
                    sb.Append(after);
                    i++;
                }
                else
                {
                    // If the character is a quote and it does not follow another quote, it's a simple quote.
                    if (current == charQuote && after != charQuote)
                    {
                        // A lone quote flips the literal flag, and whether it opened or closed the
                        // literal decides which branch below takes it.
                        plurals = !plurals;

                        // On an opening quote, pending text first becomes its own token, so abc'x'
                        // gives abc and then 'x'.
                        if (sb.Length > 0 & plurals == true)
                        {
                            parts.Add(sb.ToString());
                            sb.Clear();
                        }
                    }
                    // N followed by a quote opens a prefixed literal such as N'text'. As with a
                    // plain quote, pending text before it becomes its own token.
                    if (current == charN && after == charQuote && plurals == false)
                    {
                        // The N and the quote go into the new token together and the quote is
                        // skipped, so the toggle above never sees it; the literal then runs to the
                        // next lone quote, keeping N'abc' as one token.
                        plurals = true;
                        if (sb.Length > 0)
                        {
                            parts.Add(sb.ToString());
                        }
                        sb.Clear();
                        sb.Append(current);
                        sb.Append(after);
                        i++;
                    }
                    else if (plurals == true)
                    {
                        // Inside a literal every character is appended, spaces and brackets
                        // included; an opening quote also lands here, since the flag was just set.
                        sb.Append(current);
                    }
                    else if ((insideBrackets == true && current != charInvertedBracket) || (insideTag == true && current != charGreather))
                    {
                        // Inside brackets or a tag everything up to the closing ] or > is kept, so
                        // [First Name] stays one token despite its space.
                        sb.Append(current);
                    }
                    else if (current == charBracket)
                    {
                        // Pending text is not split off when the [ follows a dot, which keeps a
                        // qualified name such as a.[b] in one token.
                        if (sb.Length > 0 && before != charDot)
                        {
                            parts.Add(sb.ToString());
                            sb.Clear();
                        }
                        insideBrackets = true;
                        sb.Append(current);
                    }
                    else if (current == charInvertedBracket)
                    {
                        insideBrackets = false;
                        sb.Append(current);

                        // The closing ] ends the token only when no dot follows, so [a].[b] or
                        // [a].b continues as a single token.
                        if (after != charDot)
                        {
                            if (sb.Length > 0)
                            {
                                parts.Add(sb.ToString());
                            }
                            sb.Clear();
                        }
                    }
                    else if (current == charLess)
                    {
                        // < followed by a valid tag name
                        int endOfTagIndex = filter.IndexOf(charGreather, i + 1);
                        // IndexOf returns -1 when no > follows, and because the search starts at i
                        // + 1 any found index is above zero. The text between must also pass
                        // IsValidTagName, as Region does in <Region>.
                        if (endOfTagIndex > 0 && IsValidTagName(filter.Substring(i + 1, endOfTagIndex - i - 1)))
                        {
                            // Same dot rule as for the opening bracket: a.<b> stays together.
                            if (sb.Length > 0 && before != charDot)
                            {
                                parts.Add(sb.ToString());
                                sb.Clear();
                            }
                            insideTag = true;
                            sb.Append(current);
                        }
                        else
                        {
                            // Otherwise the < is a comparison sign. Followed by =, it becomes the
                            // single token <=, and the = is skipped so it is not also emitted as
                            // an equals token.
                            sb.Append(current);
                            if (after == charEqual)
                            {
                                sb.Append(after);
                                parts.Add(sb.ToString());
                                i++;
                                sb.Clear();
                            }
                        }
                    }
                    else if (current == charGreather && insideTag == true)
                    {
                        insideTag = false;
                        sb.Append(current);
                        // Mirrors the closing bracket: the tag token ends here unless a dot
                        // follows.
                        if (after != charDot)
                        {
                            if (sb.Length > 0)
                            {
                                parts.Add(sb.ToString());
                            }
                            sb.Clear();
                        }
                    }
                    else if (current == charGreather || current == charExclamation)
                    {
                        // Outside a tag, > and ! followed by = give the tokens >= and !=. On their
                        // own they stay in the pending text and end with it at the next separator.
                        sb.Append(current);
                        if (after == charEqual)
                        {
                            sb.Append(after);
                            parts.Add(sb.ToString());
                            i++;
                            sb.Clear();
                        }
                    }
                    else if (current == charSpace)
                    {
                        // Spaces only separate tokens, and runs of spaces give no empty tokens
                        // because empty text is never added.
                        if (sb.Length > 0)
                        {
                            parts.Add(sb.ToString());
                        }
                        sb.Clear();
                    }
                    else if (current == charQuote)
                    {
                        // Reached by a closing quote, which already turned plurals off; the quote
                        // is appended and the literal is emitted whole. If nothing is pending, the
                        // quote only starts the buffer.
                        if (sb.Length == 0)
                        {
                            sb.Append(current);
                        }
                        else
                        {
                            sb.Append(current);
                            parts.Add(sb.ToString());
                            sb.Clear();
                        }
                    }
                    else if (current == charOpenParenthesis || current == charCloseParenthesis || current == charComma)
                    {
                        // Parentheses and commas end any pending token and are emitted on their
                        // own, so ('a','b') gives five tokens.
                        if (sb.Length > 0)
                        {
                            parts.Add(sb.ToString());
                        }
                        parts.Add(current.ToString());
                        sb.Clear();
                    }
                    else if (current == charEqual)
                    {
                        // An equals sign stands alone too; the = of <=, >= and != never reaches
                        // here because it was consumed with its sign.
                        if (sb.Length > 0)
                        {
                            parts.Add(sb.ToString());
                        }
                        parts.Add(current.ToString());
                        sb.Clear();
                    }
                    else
                    {
                        sb.Append(current);
                    }
                }
            }
            // An unterminated literal, bracket or tag raises no error; whatever is still pending
            // becomes the last token.
            if (sb.Length > 0)
            {
                parts.Add(sb.ToString());
            }
            return parts.ToArray();
        }

        /// <summary>
        /// Maximum size of an operator.
        /// </summary>
        public static readonly int MAX_OPERATOR_SIZE = 9;

        /// <summary>
        /// The operator size of each expression type.
        /// </summary>
        private static readonly Dictionary<FilterExpressionType, int> EXPRESSIONS_OFFSET_DICTIONARY = new Dictionary<FilterExpressionType, int>
        {
            {FilterExpressionType.ContainsAll,4},
            {FilterExpressionType.ContainsAny,4},
            {FilterExpressionType.Contains,3},
            {FilterExpressionType.DoesNotContain,5},
            {FilterExpressionType.BeginsWith,4},
            {FilterExpressionType.EndsWith,4},
            {FilterExpressionType.IsGreaterThan,5},
            {FilterExpressionType.IsLessThan,5},
            {FilterExpressionType.IsInTheRange,8},
            {FilterExpressionType.IsNotInTheRange,9},
            {FilterExpressionType.IsAfter,4},
            {FilterExpressionType.IsBefore,4},
            {FilterExpressionType.IsIn,4},
            {FilterExpressionType.IsNotIn,5},
            {FilterExpressionType.Is,3},
            {FilterExpressionType.IsNot,4},
            {FilterExpressionType.InTheLast,11},
            {FilterExpressionType.NotInTheLast,12},
            {FilterExpressionType.GpsLocationIn,15},
            {FilterExpressionType.GpsLocationNotIn,16}
        };

        /// <summary>
        /// Gets the type of the expression.
        /// </summary>
        /// <param name="parts">The parts.</param>
        /// <returns>The expression type.</returns>
        public static FilterExpressionType GetExpressionType(List<string> parts)
        {
            // parts[0] is read unconditionally, so an empty list throws. Missing later parts read
            // as empty strings, and comparisons against them simply fail.
            string part1 = parts[0];
            string part2 = (1 < parts.Count) ? parts[1] : string.Empty;
            string part3 = (2 < parts.Count) ? parts[2] : string.Empty;
            string part4 = (3 < parts.Count) ? parts[3] : string.Empty;
            string part5 = (4 < parts.Count) ? parts[4] : string.Empty;
            string part6 = (5 < parts.Count) ? parts[5] : string.Empty;
            string part7 = (6 < parts.Count) ? parts[6] : string.Empty;
            string part8 = (7 < parts.Count) ? parts[7] : string.Empty;
            string part9 = (8 < parts.Count) ? parts[8] : string.Empty;
            // Stays None when no pattern below matches; all comparisons ignore case using the
            // invariant culture.
            FilterExpressionType type = FilterExpressionType.None;
            // Tags expressions
            if (string.Equals(part2, "CONTAINS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "ALL", StringComparison.InvariantCultureIgnoreCase))
            {
                type = FilterExpressionType.ContainsAll;
            }
            else if (string.Equals(part2, "CONTAINS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "ANY", StringComparison.InvariantCultureIgnoreCase))
            {
                type = FilterExpressionType.ContainsAny;
            }
            else if (string.Equals(part2, "CONTAINS", StringComparison.InvariantCultureIgnoreCase))
            {
                // Plain CONTAINS is tested after CONTAINS ALL and CONTAINS ANY, so it only catches
                // what those two did not.
                type = FilterExpressionType.Contains;
            }
            else if (string.Equals(part2, "DOES", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "NOT", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part4, "CONTAIN", StringComparison.InvariantCultureIgnoreCase))
            {
                type = FilterExpressionType.DoesNotContain;
            }
            else if (string.Equals(part2, "BEGINS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "WITH", StringComparison.InvariantCultureIgnoreCase))
            {
                type = FilterExpressionType.BeginsWith;
            }
            else if (string.Equals(part2, "ENDS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "WITH", StringComparison.InvariantCultureIgnoreCase))
            {
                type = FilterExpressionType.EndsWith;
            }
            else if (string.Equals(part2, "IS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "GREATER", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part4, "THAN", StringComparison.InvariantCultureIgnoreCase))
            {
                type = FilterExpressionType.IsGreaterThan;
            }
            else if (string.Equals(part2, "IS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "LESS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part4, "THAN", StringComparison.InvariantCultureIgnoreCase))
            {
                type = FilterExpressionType.IsLessThan;
            }
            else if (string.Equals(part2, "IS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "IN", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part4, "THE", StringComparison.InvariantCultureIgnoreCase) &&
                string.Equals(part5, "RANGE", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part7, "AND", StringComparison.InvariantCultureIgnoreCase))
            {
                // AND must sit at a fixed place, leaving exactly one token for the lower bound: in
                // x IS IN THE RANGE 1 AND 5, part6 is 1 and part7 is AND.
                type = FilterExpressionType.IsInTheRange;
            }
            else if (string.Equals(part2, "IS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "NOT", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part4, "IN", StringComparison.InvariantCultureIgnoreCase) &&
                string.Equals(part5, "THE", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part6, "RANGE", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part8, "AND", StringComparison.InvariantCultureIgnoreCase))
            {
                // NOT shifts every word one place, so AND is expected in part8.
                type = FilterExpressionType.IsNotInTheRange;
            }
            else if (string.Equals(part2, "IS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "AFTER", StringComparison.InvariantCultureIgnoreCase))
            {
                type = FilterExpressionType.IsAfter;
            }
            else if (string.Equals(part2, "IS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "BEFORE", StringComparison.InvariantCultureIgnoreCase))
            {
                type = FilterExpressionType.IsBefore;
            }
            else if (string.Equals(part2, "IS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "NOT", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part4, "IN", StringComparison.InvariantCultureIgnoreCase))
            {
                // Tested after the range form, so x IS NOT IN THE RANGE without AND in part8 lands
                // here. Tested before IS NOT, so NOT IN is never taken as plain IS NOT.
                type = FilterExpressionType.IsNotIn;
            }
            else if (string.Equals(part2, "IS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "IN", StringComparison.InvariantCultureIgnoreCase))
            {
                type = FilterExpressionType.IsIn;
            }
            else if (string.Equals(part2, "IS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "NOT", StringComparison.InvariantCultureIgnoreCase))
            {
                type = FilterExpressionType.IsNot;
            }
            else if (string.Equals(part2, "IS", StringComparison.InvariantCultureIgnoreCase))
            {
                // The last IS test, so it matches only when none of the longer IS forms did.
                type = FilterExpressionType.Is;
            }
            else if (string.Equals(part2, "IN", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "THE", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part4, "LAST", StringComparison.InvariantCultureIgnoreCase))
            {
                type = FilterExpressionType.InTheLast;
            }
            else if (string.Equals(part2, "NOT", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part3, "IN", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part4, "THE", StringComparison.InvariantCultureIgnoreCase) &&
                             string.Equals(part5, "LAST", StringComparison.InvariantCultureIgnoreCase))
            {
                type = FilterExpressionType.NotInTheLast;
            }
            // Gps location expression
            else if (string.Equals(part1, "GPS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part2, "LOCATION", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part8, "IN", StringComparison.InvariantCultureIgnoreCase))
            {
                // Earlier patterns need CONTAINS, DOES, BEGINS, ENDS, IS, IN or NOT as the second
                // token, so a second token of LOCATION can only match here.
                type = FilterExpressionType.GpsLocationIn;
            }
            else if (string.Equals(part1, "GPS", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part2, "LOCATION", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part8, "NOT", StringComparison.InvariantCultureIgnoreCase) && string.Equals(part9, "IN", StringComparison.InvariantCultureIgnoreCase))
            {
                // part8 NOT with part9 IN; an IN in part8 alone was already taken by the test
                // above.
                type = FilterExpressionType.GpsLocationNotIn;
            }
            return type;
        }

        /// <summary>
        /// Get the operator size of the specified type.
        /// </summary>
        /// <param name="type">The type of operator.</param>
        /// <returns>The size of the operator.</returns>
        public static int GetOffset(FilterExpressionType type)
        {
            // -1 marks a type missing from the table, such as None, which GetExpressionType
            // returns for unmatched input.
            int offset = -1;
            if (EXPRESSIONS_OFFSET_DICTIONARY.ContainsKey(type))
            {
                offset = EXPRESSIONS_OFFSET_DICTIONARY[type];
            }
            return offset;
        }
    }
}
