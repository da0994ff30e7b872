/*
 * Reads a two-track notation text with FileNotesReader and checks each track's bars, meter, and
 * the duration and sound of each symbol.
 */
using System.Linq;
using Rythm;
using Xunit;

public class NotationTests
{
  [Fact]
  public void ReadsTracksBarsMetersAndDurations() {
    FileNotesReader reader = new FileNotesReader();
    reader.LoadWithData("m4/4|n4s8dn4|T3:2(n8n8n8)n4tn4|\nm6/8|n8n8n8n8n8n8|\n");
    Symbols[] tracks = reader.GetSymbols();
    Assert.Equal(2, tracks.Length);
    Symbols first = tracks[0];
    Assert.Equal(3, first.Bars);
    Assert.Equal(new object[] { 4f, 4 }, new object[] { first.MeterNote, first.MeterDuration });
    // In the durations below 4 is a quarter: dotted, 4 ÷ 1.5 gives 8/3, and an eighth in a 3:2
    // tuplet gives 8 × 3 ÷ 2 = 12.
    Assert.Equal(new object[] { 6f, 8 }, new object[] { tracks[1].MeterNote, tracks[1].MeterDuration });
    // meter, bar, n4, s8, dotted n4, bar, three tuplet members, the tuplet's mark, n4, tied n4, bar
    Assert.Equal(new[] { 4f, 0, 4, 8, 8f / 3, 0, 12, 12, 12, 0, 4, 4, 0 },
      Enumerable.Range(0, first.Count).Select(i => first[i].RealDuration));
    // Only the plain n4s sound; s8, the tuplet's mark and the tied n4 give none.
    Assert.Equal(new[] { true, false, false, true, false },
      new[] { 2, 3, 9, 10, 11 }.Select(i => first[i].hasSound()));
  }
}
