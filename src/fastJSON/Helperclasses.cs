/*
 * Turns compact JSON text into an indented, multi-line layout, and declares a small schema holder.
 * PrettyPrint walks the input once and copies quoted strings verbatim. Outside strings it breaks
 * the line after opening brackets and commas and before closing brackets, with depth setting the
 * indent level. Whitespace outside strings is dropped, and colons are widened to " : ".
 */
using System.Collections.Generic;
using System.Text;


namespace fastJSON
{
    internal static class Formatter
    {
        public static string Indent = "   ";

        public static void AppendIndent(StringBuilder sb, int count)
        {
            // Appends Indent count times, so a zero or negative count appends nothing.
            for (; count > 0; --count)
                sb.Append(Indent);
        }

        public static string PrettyPrint(string input)
        {
            StringBuilder output = new StringBuilder();
            int depth = 0;

            int length = input.Length;
            char[] chars = input.ToCharArray();

            for (var i = 0; i < length; ++i)
            {
                char ch = chars[i];

                // A string literal is copied one character at a time so that brackets, commas and
                // colons inside it are not formatted; after a backslash the next character is also
                // copied, so an escaped quote does not end the string.
                if (ch == '"')
                {
                    bool inquotes = true;
                    while (inquotes)
                    {
                        output.Append(ch);
                        ch = chars[++i];
                        if (ch == '\\')
                        {
                            output.Append(ch);
                            ch = chars[++i];
                        }
                        else if (ch == '\"')
                        {
                            inquotes = false;
                        }
                    }
                }

                // When a string ends, the loop exits without appending the closing quote, and that
                // quote then falls to the default case and is appended there.
                switch (ch)
                {
                    case '{':
                    case '[':
                        output.Append(ch);
                        output.AppendLine();
                        AppendIndent(output, ++depth);
                        break;
                    case '}':
                    case ']':
                        output.AppendLine();
                        AppendIndent(output, --depth);
                        output.Append(ch);
                        break;
                    case ',':
                        output.Append(ch);
                        output.AppendLine();
                        AppendIndent(output, depth);
                        break;
                    case ':':
                        // Example: {"a":1} becomes "{", a newline, three spaces, then "a" : 1, a
                        // newline, and "}".
                        output.Append(" : ");
                        break;
                    default:
                        if (!char.IsWhiteSpace(ch))
                            output.Append(ch);
                        break;
                }
            }

            return output.ToString();
        }


    }

    public sealed class DatasetSchema
    {
        public List<string> Info;
        public string Name;
    }
}
