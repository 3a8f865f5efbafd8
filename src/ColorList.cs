/*
 * Keeps a fixed palette of six background brushes, each paired with three companion brushes, and
 * tracks which backgrounds are currently in use. GetNextBackground hands out the first unused
 * entry, and ReserveBackground claims the entry whose color string matches a given brush.
 * FreeBackground releases one entry and Reset releases all of them. The used list is shared state
 * across these calls, so entries only become available again after a free or a reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Wintellect.PowerCollections;

namespace MethodicDescriptionLib
{
  public class ColorList
  {
    /// <summary>
    /// Keys are brush instances compared by reference, so lookups by color go through ToString
    /// rather than the indexer.
    /// </summary>
    readonly Dictionary<Brush, Triple<Brush, Brush, Brush>> Backgrounds = new Dictionary<Brush, Triple<Brush, Brush, Brush>>();

    /// <summary>
    /// Holds the keys currently handed out; each key appears at most once, because both adding
    /// paths check Contains first.
    /// </summary>
    readonly List<Brush> UsedBackgrounds = new List<Brush>();

    public ColorList()
    {
      var converter = new ColorConverter();

      // Every entry's triple starts with the same opaque black brush; only the key and the other
      // two brushes differ between entries.
      Backgrounds.Add((Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#EAE3FFC4"))), new Triple<Brush, Brush, Brush>(((Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FF000000")))), (Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FF319C07"))), (Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FF06BE00")))));
      Backgrounds.Add((Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#BECFFFFF"))), new Triple<Brush, Brush, Brush>(((Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FF000000")))), (Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FF0280CD"))), (Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FF74CEFB")))));
      Backgrounds.Add((Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#F3FFDDFF"))), new Triple<Brush, Brush, Brush>(((Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FF000000")))), (Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FFD80AFF"))), (Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FFFF9BFF")))));
      Backgrounds.Add((Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FFFEFFD0"))), new Triple<Brush, Brush, Brush>(((Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FF000000")))), (Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FFCBB104"))), (Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FFFCD15B")))));
      Backgrounds.Add((Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#2508FE49"))), new Triple<Brush, Brush, Brush>(((Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FF000000")))), (Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FF00937A"))), (Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FF03CABE")))));
      Backgrounds.Add((Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#3DFC873C"))), new Triple<Brush, Brush, Brush>(((Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FF000000")))), (Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FFCF4801"))), (Brush)(new SolidColorBrush((Color)converter.ConvertFrom("#FFFF925B")))));

    }

    public void Reset()
    {
      UsedBackgrounds.Clear();
    }

    public KeyValuePair<Brush, Triple<Brush, Brush, Brush>> ReserveBackground(Brush background)
    {
        // Matches by color string, e.g. a brush whose ToString gives "#BECFFFFF" finds the second
        // entry even if it is a different instance; no match yields a default pair with a null
        // Key.
        var res = Backgrounds.FirstOrDefault(o => o.Key.ToString() == background.ToString());
        // An unmatched color falls back to the first entry, which is then marked used just like a
        // match.
        if(res.Key == null)
          res = Backgrounds.First();
        if (!UsedBackgrounds.Contains(res.Key))
          UsedBackgrounds.Add(res.Key);
      return res;
    }

    public KeyValuePair<Brush, Triple<Brush, Brush, Brush>> GetNextBackground()
    {
      if (Backgrounds.Count == 0)
        return new KeyValuePair<Brush, Triple<Brush, Brush, Brush>>(Brushes.White, new Triple<Brush, Brush, Brush>(Brushes.Black, Brushes.SeaShell, Brushes.Red));
      else
      {
        // If every entry is already used, the loop finds nothing and this last entry is returned
        // without being marked again, so backgrounds repeat once all six are taken.
        var res = Backgrounds.Last();
        foreach(KeyValuePair<Brush, Triple<Brush, Brush, Brush>> background in Backgrounds)
        {
          if(!UsedBackgrounds.Contains(background.Key))
          {
            UsedBackgrounds.Add(background.Key);
            res = background;
            break;
          }
        }
        return res;
      }
    }

    /// <summary>
    /// Remove uses reference equality, so the key instance returned earlier must be passed; an
    /// unknown brush is silently ignored.
    /// </summary>
    public void FreeBackground(Brush background)
    {
      UsedBackgrounds.Remove(background);
    }

  }
}
