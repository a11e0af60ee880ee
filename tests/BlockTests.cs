/*
 * Checks Block on its own, without building a scene. Chords that would overlap are refused with
 * exceptions, requested lengths snap to a valid figure, and a signature fixes how many positions
 * and beats a measure has. The assembly attribute turns off parallel test runs because the other
 * test classes share static state through Host and EngineLoop.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BlockTests
{
    /// <summary>
    /// Every block built here has tempo 120. Only the signature varies, and it defaults to 4/4.
    /// </summary>
    private static Block NewBlock(int pulses = 4, int baseNote = 4) => new Block(new Signature(pulses, baseNote), 120, 16);

    [Fact]
    public void AChordThatWouldOverlapAnotherIsRefused()
    {
        Block block = NewBlock();
        block.AddChordNote(0, new Note(Note.NoteName.C, 4));
        block.SetChordLength(0, 4);

        // The C4 chord at 0 with length 4 covers positions 0 to 3, so a new chord at 2 falls
        // inside it. A second chord at 4 is allowed, and after that, stretching the first chord to
        // 8 would reach it. Adding E4 at 0 joins the chord already there instead of overlapping
        // it.
        Assert.Throws<NewChordOverlapsException>(() => block.AddChordNote(2, new Note(Note.NoteName.D, 4)));
        block.AddChordNote(4, new Note(Note.NoteName.D, 4));
        Assert.Throws<NewChordLengthOverlapsException>(() => block.SetChordLength(0, 8));
        block.AddChordNote(0, new Note(Note.NoteName.E, 4));
        Assert.Equal(2, block.GetChordAt(0).notes.Count);
    }

    /// <summary>
    /// Worked cases: 0 becomes 1, 10 becomes 8 and 40 becomes 16. The last position is then start
    /// plus length minus one, for example 0 + 8 - 1 = 7.
    /// </summary>
    [Theory]
    [InlineData(0, 1)]
    [InlineData(10, 8)]
    [InlineData(40, 16)]
    public void LengthsRoundToTheNearestValidFigure(int asked, int expected)
    {
        Block block = NewBlock();
        block.AddChordNote(0, new Note(Note.NoteName.C, 4));

        block.SetChordLength(0, asked);

        Assert.Equal(expected, block.GetChordAt(0).length);
        Assert.Equal(expected - 1, block.GetLastPosition());
    }

    /// <summary>
    /// A 3/4 block gives 12 positions and 3 beats, and a 6/8 block gives 12 positions and 2 beats.
    /// Position 13 therefore lies in the second measure, which starts at 12.
    /// </summary>
    [Theory]
    [InlineData(3, 4, 12, 3)]
    [InlineData(6, 8, 12, 2)]
    public void PositionsAndBeatsPerMeasureFollowTheSignature(int pulses, int baseNote, int positions, int beats)
    {
        Block block = NewBlock(pulses, baseNote);

        Assert.Equal(positions, block.PositionsPerMeasure);
        Assert.Equal(beats, block.BeatsPerMeasure);
        Assert.Equal(positions, block.GetMeasureInfoForPosition(positions + 1).firstPosition);
    }
}
