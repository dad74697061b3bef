using System.Collections.Generic;
using System.Text;

namespace Heimvisir
{
    class JsonHelper
    {
        /// <summary>
        /// Reads the content as flat pairs of quoted strings, key then value, not as full JSON.
        /// Text outside quotes is skipped, later duplicate keys overwrite earlier ones, and empty
        /// content gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> ParseFullTextContent(string content)
        {
            // Create an empty dictionary to store the extracted key-value pairs
            var translations = new Dictionary<string, string>();

            int index = 0;

            // Read the entire text content and extract key-value pairs
            while (index < content.Length)
            {
                string key = ExtractNextString(content, ref index);
                // A missing key or value stops parsing but keeps the pairs already read.
                if (key == null) break;

                // Skip everything between key and colon
                while (index < content.Length && content[index] != ':') index++;
                // If no colon was found, index passes the end and the value lookup returns null.
                index++; // jump over the colon

                string value = ExtractNextString(content, ref index);
                if (value == null) break;

                // Store key-value pair
                translations[key] = value;

                // Skip ahead to the next quote after the value

                while (index < content.Length && content[index] != '"') index++;
            }

            return translations;
        }

        private static string ExtractNextString(string text, ref int index)
        {
            // Find the next '"' that marks the beginning of a string
            while (index < text.Length && text[index] != '"')
            {
                index++;
            }

            if (index >= text.Length)
                return null;

            index++;

            var resultBuilder = new StringBuilder();
            bool escaped = false;

            // An unterminated string runs to the end of text and is still returned.
            while (index < text.Length)
            {
                char currentChar = text[index];

                if (escaped)
                {
                    // Masked character
                    switch (currentChar)
                    {
                        case '"': resultBuilder.Append('\"'); break;
                        case '\\': resultBuilder.Append('\\'); break;
                        case 'n': resultBuilder.Append('\n'); break;
                        case 't': resultBuilder.Append('\t'); break;
                        default: resultBuilder.Append(currentChar); break;
                    }
                    escaped = false;
                }
                else
                {
                    if (currentChar == '\\')
                    {
                        escaped = true;
                    }
                    else if (currentChar == '"')
                    {
                        // Step past the closing quote so the next search starts after it.
                        index++;
                        return resultBuilder.ToString();
                    }
                    else
                    {
                        resultBuilder.Append(currentChar);
                    }
                }

                index++;
            }

            // If there is no closing quote
            return resultBuilder.ToString();
        }
    }
}
