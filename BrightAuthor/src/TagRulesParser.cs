/*
 * Turns a filter rule string into a flat list of serializable client objects: each AND/OR token
 * becomes a ClientCondition and each tag expression a ClientRule holding tag, type, operator name
 * and values. A single lazily created instance loads the tag specs once through BSNAPIInterface,
 * and GetTagType matches tag tokens against them to choose a data type. ParseRules tokenizes with
 * FilterUtils.SplitFilter, asks FilterUtils which operator starts at each tag token, reads that
 * operator's values at fixed token offsets, then jumps past the tokens it consumed. Values are
 * unquoted and backslash-escaped, and parseable dates are rewritten in an invariant day-month-year
 * form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using System.Runtime.Serialization;

namespace BrightAuthor
{
	public class TagRulesParser
	{
		/// <summary>
		/// Set on the first GetInstance call and kept afterwards, so the tag list loaded by the
		/// constructor is fetched once and not reloaded.
		/// </summary>
		static private TagRulesParser _instance;
		/// <summary>
		/// Raw tag spec strings; TagUtils pulls a name and a type name out of each for GetTagType.
		/// </summary>
		private List<string> _allTagNames = new List<string>();

		/// <summary>
		/// Fetches all tag names and author tag names once and merges them into a new list for
		/// GetTagType, leaving the cached content tag names as they are.
		/// </summary>
		private TagRulesParser()
		{
			List<string> contentTags = null;
			List <string> authorTags = null;

			BSNAPIInterface.GetAllTagNames(out contentTags, out authorTags);

			// Content tags come before author tags, so GetTagType, which stops at the first match,
			// finds a content tag first when both match. Concat throws if either out list comes
			// back null.
			_allTagNames = contentTags.Concat(authorTags).ToList();
		}

		/// <summary>
		/// The first call runs the constructor and its API call; later calls return that same
		/// object.
		/// </summary>
		public static TagRulesParser GetInstance()
		{
			if (_instance == null)
			{
				_instance = new TagRulesParser();
			}

			return _instance;
		}

		public List<ClientBase> ParseRules(string rules)
		{
			// Null, empty or all-whitespace rules yield an empty list without tokenizing.
			if (string.IsNullOrWhiteSpace(rules))
			{
				return new List<ClientBase>();
			}

			List<ClientBase> clientObjects = new List<ClientBase>();
			List<string> expression = FilterUtils.SplitFilter(rules).ToList();
			for (int i = 0; i < expression.Count; i++)
			{
				string current = expression[i];
				// Look-ahead tokens counted from the tag token; positions past the end become
				// empty strings, so a truncated expression gives empty values instead of an index
				// exception.
				string PlusTwo = i + 2 < expression.Count ? expression[i + 2] : string.Empty;
				string PlusThree = i + 3 < expression.Count ? expression[i + 3] : string.Empty;
				string PlusFour = i + 4 < expression.Count ? expression[i + 4] : string.Empty;
				string PlusFive = i + 5 < expression.Count ? expression[i + 5] : string.Empty;
				string PlusSix = i + 6 < expression.Count ? expression[i + 6] : string.Empty;
				string PlusSeven = i + 7 < expression.Count ? expression[i + 7] : string.Empty;
				string PlusEight = i + 8 < expression.Count ? expression[i + 8] : string.Empty;
				string PlusNine = i + 9 < expression.Count ? expression[i + 9] : string.Empty;
				string PlusTen = i + 10 < expression.Count ? expression[i + 10] : string.Empty;
				string PlusEleven = i + 11 < expression.Count ? expression[i + 11] : string.Empty;
				string PlusTwelve = i + 12 < expression.Count ? expression[i + 12] : string.Empty;
				string PlusThirteen = i + 13 < expression.Count ? expression[i + 13] : string.Empty;
				string PlusFourteen = i + 14 < expression.Count ? expression[i + 14] : string.Empty;

				// Joining words match in any case, and the condition keeps the token as written.
				if (string.Equals(current, @"AND", StringComparison.InvariantCultureIgnoreCase) ||
					string.Equals(current, @"OR", StringComparison.InvariantCultureIgnoreCase))
				{
					clientObjects.Add(new ClientCondition() { Condition = current });
				}
				else
				{
					int startIndex;
					int endIndex;
					List<string> newValues = new List<string>();
					// The operator is recognized from at most MAX_OPERATOR_SIZE tokens starting at
					// the tag token.
					FilterExpressionType expressionType = FilterUtils.GetExpressionType(expression.Skip(i).Take(FilterUtils.MAX_OPERATOR_SIZE).ToList());
					// Used to format the values; each ClientRule repeats GetTagType on the same
					// token and gets the same type.
					DataType dataType = GetTagType(current);
					switch (expressionType)
					{
						case FilterExpressionType.ContainsAll:
						case FilterExpressionType.ContainsAny:
							// List forms read everything between the first "(" at or after the tag
							// and the next ")". With "(" at index 3 and ")" at 7, startIndex is 4,
							// endIndex 8, x runs 4 to 6, and comma tokens are dropped.
							startIndex = expression.IndexOf(@"(", i) + 1;
							endIndex = expression.IndexOf(@")", startIndex) + 1;
							for (int x = startIndex; x < endIndex - 1; x++)
							{
								string val = expression[x];
								if (val != "," && val != ")" && val != "(")
								{
									newValues.Add(FormatValueForClient(val, dataType));
								}
							}
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = GetTagType(current),
								Operator = expressionType.ToString(),
								Values = newValues
							});
							// the loop's i++ goes on at the token past ")", the joining AND/OR if one follows
							i = endIndex - 1;
							break;
						case FilterExpressionType.Contains:
							newValues.Add(FormatValueForClient(PlusTwo, dataType));
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = GetTagType(current),
								Operator = expressionType.ToString(),
								Values = newValues
							});
							break;
						// Reads its value two tokens further on than Contains.
						case FilterExpressionType.DoesNotContain:
							newValues.Add(FormatValueForClient(PlusFour, dataType));
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = GetTagType(current),
								Operator = expressionType.ToString(),
								Values = newValues
							});
							break;
						case FilterExpressionType.BeginsWith:
						case FilterExpressionType.EndsWith:
							newValues.Add(FormatValueForClient(PlusThree, dataType));
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = GetTagType(current),
								Operator = expressionType.ToString(),
								Values = newValues
							});
							break;
						case FilterExpressionType.IsGreaterThan:
						case FilterExpressionType.IsLessThan:
							newValues.Add(FormatValueForClient(PlusFour, dataType));
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = GetTagType(current),
								Operator = expressionType.ToString(),
								Values = newValues
							});
							break;
						case FilterExpressionType.IsInTheRange:
							// Two bounds, first then second; IsNotInTheRange reads each bound one
							// token later.
							newValues.Add(FormatValueForClient(PlusFive, dataType));
							newValues.Add(FormatValueForClient(PlusSeven, dataType));
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = GetTagType(current),
								Operator = expressionType.ToString(),
								Values = newValues
							});
							break;
						case FilterExpressionType.IsNotInTheRange:
							newValues.Add(FormatValueForClient(PlusSix, dataType));
							newValues.Add(FormatValueForClient(PlusEight, dataType));
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = GetTagType(current),
								Operator = expressionType.ToString(),
								Values = newValues
							});
							break;
						case FilterExpressionType.IsAfter:
						case FilterExpressionType.IsBefore:
							newValues.Add(FormatValueForClient(PlusThree, dataType));
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = GetTagType(current),
								Operator = expressionType.ToString(),
								Values = newValues
							});
							break;
						case FilterExpressionType.IsIn:
						case FilterExpressionType.IsNotIn:
							startIndex = expression.IndexOf(@"(", i) + 1;
							endIndex = expression.IndexOf(@")", startIndex) + 1;
							for (int x = startIndex; x < endIndex - 1; x++)
							{
								string val = expression[x];
								if (val != "," && val != ")" && val != "(")
								{
									newValues.Add(FormatValueForClient(val, dataType));
								}
							}
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = GetTagType(current),
								Operator = expressionType.ToString(),
								Values = newValues
							});
							// i lands on ")" so the loop's increment moves to the following token.
							i = endIndex - 1;
							break;
						case FilterExpressionType.IsNot:
							newValues.Add(FormatValueForClient(PlusThree, dataType));
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = GetTagType(current),
								Operator = expressionType.ToString(),
								Values = newValues
							});
							break;
						case FilterExpressionType.Is:
							newValues.Add(FormatValueForClient(PlusTwo, dataType));
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = GetTagType(current),
								Operator = expressionType.ToString(),
								Values = newValues
							});
							break;
						case FilterExpressionType.InTheLast:
							// Three values at offsets 5, 7 and 9; NotInTheLast reads the same
							// three one token later.
							newValues.Add(FormatValueForClient(PlusFive, dataType));
							newValues.Add(FormatValueForClient(PlusSeven, dataType));
							newValues.Add(FormatValueForClient(PlusNine, dataType));
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = GetTagType(current),
								Operator = expressionType.ToString(),
								Values = newValues
							});
							break;
						case FilterExpressionType.NotInTheLast:
							newValues.Add(FormatValueForClient(PlusSix, dataType));
							newValues.Add(FormatValueForClient(PlusEight, dataType));
							newValues.Add(FormatValueForClient(PlusTen, dataType));
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = GetTagType(current),
								Operator = expressionType.ToString(),
								Values = newValues
							});
							break;
						case FilterExpressionType.GpsLocationIn:
							// The first two values only lose their angle brackets, with no
							// unquoting or escaping; the last three are formatted as numbers, so
							// they are just unquoted and escaped.
							newValues.Add(FormatTagForClient(PlusThree));
							newValues.Add(FormatTagForClient(PlusFive));
							newValues.Add(FormatValueForClient(PlusNine, DataType.Number));
							newValues.Add(FormatValueForClient(PlusEleven, DataType.Number));
							newValues.Add(FormatValueForClient(PlusThirteen, DataType.Number));
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = DataType.Number, // GPS tags are always of not null GPS type - BA-46983
								Operator = expressionType.ToString(),
								Values = newValues
							});
							break;
						case FilterExpressionType.GpsLocationNotIn:
							newValues.Add(FormatTagForClient(PlusThree));
							newValues.Add(FormatTagForClient(PlusFive));
							newValues.Add(FormatValueForClient(PlusTen, DataType.Number));
							newValues.Add(FormatValueForClient(PlusTwelve, DataType.Number));
							newValues.Add(FormatValueForClient(PlusFourteen, DataType.Number));
							clientObjects.Add(new ClientRule()
							{
								Tag = FormatTagForClient(current),
								TagType = DataType.Number, // GPS tags are always of not null GPS type - BA-46983
								Operator = expressionType.ToString(),
								Values = newValues
							});
							break;
						default:
							// An unrecognized operator aborts the whole parse, and no partial list
							// is returned.
							throw new FormatException(@"Unsupported expression.");
					}

					// List forms have already set i, so only fixed-width forms skip here.
					if (expressionType != FilterExpressionType.ContainsAll &&
						expressionType != FilterExpressionType.ContainsAny &&
						expressionType != FilterExpressionType.IsIn &&
						expressionType != FilterExpressionType.IsNotIn)
					{
						// The loop's own increment adds the remaining one, so the next token read
						// is GetOffset places after the tag; with an offset of 5 and i at 0,
						// parsing resumes at index 5.
						i += FilterUtils.GetOffset(expressionType) - 1;
					}
				}
			}
			return clientObjects;
		}

		/// <summary>
		/// Wraps String and DateTime values in single quotes; Number, Boolean and other types pass
		/// through unchanged.
		/// </summary>
		private string FormatValue(string value, DataType dataType)
		{
			switch (dataType)
			{
				case DataType.String:
				case DataType.DateTime:
					return string.Format("'{0}'", value);
				default:
					return value;
			}
		}

		private DataType GetTagType(string tagName)
		{
			// iterate over every tag to find match
			for (int i = 0; i < _allTagNames.Count; i++)
			{
				// A substring match against the whole token, with angle brackets still present, so
				// a tag named "Art" listed first also claims the token "<Artist>".
				if (tagName.IndexOf(TagUtils.GetTagNameFromTagSpec(_allTagNames[i])) >= 0)
				{
					// The type name is lowercased before matching; an unknown type name falls back
					// to String, the same as no match.
					switch (TagUtils.GetTagTypeFromTagSpec(_allTagNames[i]).ToLower())
					{
						case @"datetime":
							return DataType.DateTime;
						case @"number":
							return DataType.Number;
						case @"boolean":
							return DataType.Boolean;
						default:
							return DataType.String;
					}
				}
			}

			return DataType.String; // default to string tag
		}

		static private string FormatTagForClient(string current)
		{
			// Strips every leading and trailing '<' and '>', so "<<Genre>>" becomes "Genre";
			// brackets inside the name stay.
			return current.Trim(new char[] { '<', '>' });
		}

		private string FormatValueForClient(string value, DataType dataType)
		{
			// All single quotes at both ends go, so "''x''" becomes "x".
			value = value.Trim(new char[] { '\'' });

			// DateTime.TryParse uses the current culture; a DateTime value that fails to parse
			// takes the escaping path as plain text.
			if (dataType == DataType.DateTime && DateTime.TryParse(value, out var date))
			{
				return FormatDate(date);
			}
			else
			{
				// Doubles each backslash, so a\b becomes a\\b; reformatted dates skip this step.
				return value.Replace(@"\", @"\\");
			}
		}

		private string FormatDate(DateTime date)
		{
			// Time components are never negative, so this tests for exact midnight, which yields a
			// date-only string.
			if (date.Hour <= 0 && date.Minute <= 0 && date.Second <= 0 && date.Millisecond <= 0)
			{
				return date.ToString(@"dd-MMM-yyyy", CultureInfo.InvariantCulture);
			}

			// Invariant culture gives English month abbreviations, and the escaped colons stay
			// literal whatever the culture; hours run 00 to 23.
			return date.ToString(@"dd-MMM-yyyy HH\:mm\:ss.fff", CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Empty shared base so one list can hold both conditions and rules in their original order.
	/// </summary>
	[DataContract]
	public class ClientBase
	{
	}

	[DataContract]
	public class ClientCondition : ClientBase
	{
		[DataMember(Name = @"condition")]
		public string Condition { get; set; }
	}

	[DataContract]
	public class ClientRule : ClientBase
	{
		[DataMember(Name = @"tag")]
		public string Tag { get; set; }

		[DataMember(Name = @"tagType")]
		public DataType TagType { get; set; }

		[DataMember(Name = @"operator")]
		public string Operator { get; set; }

		/// <summary>
		/// Values keep the order in which ParseRules read them, such as a range's first bound
		/// before its second.
		/// </summary>
		[DataMember(Name = @"values")]
		public List<string> Values { get; set; }
	}
}
