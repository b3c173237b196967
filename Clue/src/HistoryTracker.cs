using System.Collections.Generic;

/// <summary>
/// The searched words in order, with a position that Back and Forward step through. A new word
/// drops the words after the position, as a browser history does.
/// </summary>
public sealed class HistoryTracker {
    private List<string> words = new List<string>();
    private int position = -1;

    /// <summary>
    /// Empty words and a repeat of the current word are not recorded.
    /// </summary>
    public void Add(string word) {
        if (word == string.Empty || (position > -1 && words[position] == word)) {
            return;
        }
        words.RemoveRange(position + 1, words.Count - position - 1);
        words.Add(word);
        position = words.Count - 1;
    }

    public bool CanGoBack {
        get { return position > 0; }
    }

    public bool CanGoForward {
        get { return position < words.Count - 1; }
    }

    /// <summary>
    /// Back and Forward return the word they step to, or empty when there is none.
    /// </summary>
    public string Back() {
        return CanGoBack ? words[--position] : string.Empty;
    }

    public string Forward() {
        return CanGoForward ? words[++position] : string.Empty;
    }
}
