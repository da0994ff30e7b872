namespace Rythm
{
    public enum ESymbol
    {
        Note,
        Silence,
        Separator,
        Meter,
        Tuplet
    }

    /// <summary>
    /// One symbol of a tune. RealDuration is the note value with its changes applied: a symbol
    /// lasts 60/bpm × baseNote / RealDuration seconds. Bar lines and tuplet marks take no time.
    /// </summary>
    public class Symbol
    {
        public ESymbol type;
        public int value;
        private bool dotted;
        private bool hasTie;
        private int tupletNotes = 1;
        private int tupletResolution = 1;

        public Symbol(ESymbol type, int value)
        {
            this.type = type;
            this.value = value;
        }

        public bool isSeparator()
        {
            return type == ESymbol.Separator;
        }

        public bool isMeter()
        {
            return type == ESymbol.Meter;
        }

        /// <summary>
        /// Notes and rests are played; bar lines, meters and tuplet marks are not.
        /// </summary>
        public bool isPlayed()
        {
            return type == ESymbol.Note || type == ESymbol.Silence;
        }

        /// <summary>
        /// A note sounds unless it is tied to the note before it.
        /// </summary>
        public bool hasSound()
        {
            return type == ESymbol.Note && !hasTie;
        }

        public void SetDotted()
        {
            dotted = true;
        }

        public void SetHasTie()
        {
            hasTie = true;
        }

        public void SetTuplet(int numNotes, int resolution)
        {
            tupletNotes = numNotes;
            tupletResolution = resolution;
        }

        public float RealDuration
        {
            get
            {
                // Dotted lasts one and a half times as long; a member of an n:r tuplet r/n of its
                // plain value.
                float duration = dotted ? value * 2f / 3f : value;
                return duration * tupletNotes / tupletResolution;
            }
        }
    }

    /// <summary>
    /// A meter num/den: note is the bottom number and RealDuration the top one.
    /// </summary>
    public class SymbolMeter : Symbol
    {
        public int note;

        public SymbolMeter(ESymbol type, int num, int den) : base(type, num)
        {
            note = den;
        }
    }

    /// <summary>
    /// The mark after the members of a tuplet.
    /// </summary>
    public class SymbolTuplet : Symbol
    {
        public SymbolTuplet(int numNotes, int resolution) : base(ESymbol.Tuplet, 0)
        {
            SetTuplet(numNotes, resolution);
        }
    }
}
