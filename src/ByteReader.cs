/*
 * Reads a UTF-8 byte buffer line by line and parses "key = value" lines into a dictionary, for
 * language files. The read offset is kept between calls, so each read continues where the last one
 * stopped. Every key that is read is also appended to keyList.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Helper class that makes it easy to read binary files.
/// </summary>

public class ByteReader
{
	byte[]	mBuffer;
	int		mOffset = 0;

    public List<string> keyList = new List<string>();

    public ByteReader(byte[] bytes)
    {
        mBuffer = bytes;
    }

    /// <summary>
    /// Text asset that will be read when it's requested.
    /// </summary>

    public ByteReader(TextAsset asset) { mBuffer = asset.bytes; }

	/// <summary>
	/// Whether the buffer still has something to read.
	/// </summary>

	public bool canRead { get { return (mBuffer != null && mOffset < mBuffer.Length); } }

	/// <summary>
	/// Helper function that returns the string from the buffer, starting at the specified position.
	/// </summary>

	static string ReadLine (byte[] buffer, int start, int count)
	{
        return Encoding.UTF8.GetString(buffer, start, count);
	}

	/// <summary>
	/// Read a single line from the buffer.
	/// </summary>

	public string ReadLine ()
	{
		int max = mBuffer.Length;

		// Skip empty characters
		while (mOffset < max && mBuffer[mOffset] < 32) ++mOffset;

		// Mark the beginning of the line
		int begin = mOffset;
		// Reached only when the rest of the buffer is control bytes or empty; the offset is parked
		// at the end so canRead turns false.
		if (begin >= max)
		{
			mOffset = max;
			return null;
		}

		// Find the end of the line
		int end = begin;
		bool newLine = false;
		while (end < max && !newLine)
		{
			int ch = mBuffer[end++];
			// Leading bytes below 32, tabs included, were skipped above, so the second byte of a
			// \r\n pair is dropped at the start of the next call.
			newLine = (ch == '\n' || ch == '\r');
		}
		// When the last line has no newline, end is bumped so the count below still includes the
		// final byte. Example: for "a=b\nc=d" the first call stops at 4 and takes 3 bytes, "a=b".
		// The second starts at 4, stops at 7 without a newline, becomes 8 and again takes 3 bytes,
		// "c=d".
		if (!newLine) ++end;

		string line = ReadLine(mBuffer, begin, end - begin - 1);
		mOffset = end;
		return line;
	}

	/// <summary>
	/// Convert the entire text asset into a dictionary.
	/// </summary>

	public Dictionary<string, string> ReadDictionary ()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		char[] separator = new char[] { '=' };

		while (canRead)
		{
			string line = ReadLine();
            
			// ReadLine skips blank lines itself, so an empty result comes only at the end of the
			// buffer and stops the loop.
			if (string.IsNullOrEmpty(line))
                break;
			if (line.StartsWith("//"))
                continue;

            // Splitting into at most two parts keeps any '=' inside the value: "a=b=c" gives key
            // "a" and value "b=c". "key=" leaves one part once empty entries are dropped, so it is
            // ignored.
            string[] parts = line.Split(separator, 2, System.StringSplitOptions.RemoveEmptyEntries);

            if (parts.Length == 2)
            {
                string key = parts[0].Trim();

                // keyList gets every occurrence in file order, so a repeated key appears twice
                // here while the dictionary keeps only its last value.
                keyList.Add(parts[0].Trim());

                // A literal backslash-n in the file becomes a real line break.
                string val = parts[1].Trim().Replace("\\n", "\n");

                dict[key] = val;
            }
		}
		return dict;
	}
}
