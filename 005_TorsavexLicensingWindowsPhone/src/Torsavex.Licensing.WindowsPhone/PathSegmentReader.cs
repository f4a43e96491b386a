/*
 * Splits a string at each '.' and returns one segment per ReadSegment call, so "1.2.5" yields "1",
 * "2", "5" and then null.
 */
using System;

internal sealed class PathSegmentReader
{
    private string _inputString;
    /// <summary>
    /// Start of the next unread segment, which begins at 0, while -1 marks that the last segment
    /// has been returned.
    /// </summary>
    private int _index;

    public PathSegmentReader(string input)
    {
        _inputString = input;
    }

    public bool HasMoreSegments
    {
        get
        {
            return _index != -1;
        }
    }

    public string ReadSegment()
    {
        if (_index == -1)
        {
            return null;
        }

        int i = _inputString.IndexOf('.', _index);

        if (i == -1)
        {
            string segment = _inputString.Substring(_index);
            _index = -1;

            return segment;
        }
        else
        {
            string segment = _inputString.Substring(_index, i - _index);
            // Skips past the dot, so a trailing dot still leaves one empty segment to read.
            _index = i + 1;

            return segment;
        }
    }
}
