/*
 * Parses a text score into arrays of Symbols, one per block of text between runs of line breaks.
 * NoteReader is a cursor over the string, advanced by getNextChar, getNextNumber and
 * NextSymbolList. FileNotesReader drives it, reading one token at a time through ReadNote, which
 * recurses for prefixes and tuplets. LoadWithData must be called before GetSymbols, which
 * otherwise returns null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rythm
{
    public class FileNotesReader
    {
        /// <summary>
        /// Result of the last LoadWithData call; null until one is made.
        /// </summary>
        private Symbols[] symbols;
        private string levelLoaded = string.Empty;

        ///
        // Setting the symbol for level
        //
        public Symbols[] GetSymbols()
        {
            return symbols;
        }

        public void LoadWithData(string levelData)
        {
            // Replaces any earlier result entirely rather than appending to it.
            symbols = LoadLevel(levelData);
        }



        ///
        // Text to notes
        //
        private Symbols[] LoadLevel(string textLevel)
        {
            NoteReader nr = new NoteReader(textLevel);

            List<Symbols> list = new List<Symbols>();

            Symbols tune = null;

            // Each outer pass starts a new Symbols, and the inner loop fills it until
            // NextSymbolList skips line breaks, so "n4|\nn8|" gives two Symbols of two entries
            // each; a leading line break leaves an empty Symbols first. ReadNote's return value is
            // ignored here and used only by its own recursion.
            while (!nr.finish())
            {
                tune = new Symbols();
                list.Add(tune);

                while (!nr.NextSymbolList())
                {
                    if (nr.finish())
                        break;

                    ReadNote(tune, nr);
                }
            }

            return list.ToArray();
        }


        // Read notes from esquence sheet
        private Symbol ReadNote(Symbols notes, NoteReader reader)
        {
            // Any exception while parsing a token is caught below; the cursor position is logged,
            // null is returned and LoadLevel resumes wherever the cursor stopped.
            try
            {
                char c = reader.getNextChar();

                switch (c)
                {
                    case 'n':  // Normal Note
                        int nrNote = reader.getNextNumber();
                        Symbol snote = new Symbol(ESymbol.Note, nrNote);
                        notes.Add(snote);
                        return snote;

                    case 's':  //Silence
                        int nrSilence = reader.getNextNumber();
                        Symbol ssilence = new Symbol(ESymbol.Silence, nrSilence);
                        notes.Add(ssilence);
                        return ssilence;

                    case '|':  //Bar
                        Symbol sseparator = new Symbol(ESymbol.Separator, 0);
                        notes.Add(sseparator);
                        return sseparator;

                    case 'm':  // Meter
                        // Reads a form such as m3/4: the first number, one character of any kind,
                        // then the second number.
                        int num = reader.getNextNumber();
                        reader.getNextChar();
                        int den = reader.getNextNumber();
                        Symbol sm = new SymbolMeter(ESymbol.Meter, num, den);
                        notes.Add(sm);
                        return sm;

                    // A prefix wraps the next token: dn4 reads and adds n4, then marks that same
                    // object dotted, so prefixes can stack as in dtn4.
                    case 'd':  // Dotted ! (Can combine with others)
                        Symbol dotSymbol = ReadNote(notes, reader);
                        dotSymbol.SetDotted();
                        return dotSymbol;

                    case 't': // With link and tye
                        Symbol tymbol = ReadNote(notes, reader);
                        tymbol.SetHasTie();
                        return tymbol;

                    // Duelts, triplets, etc.
                    case 'T':
                        // Format is T<count>:<resolution>( count tokens ), e.g. T3:2(n8n8n8). The
                        // inner tokens go into a temporary Symbols first, so each is marked with
                        // the tuplet values before it reaches the real list.
                        int numNotes = reader.getNextNumber();
                        if (reader.getNextChar() != ':')
                        {
                            throw new UnityException("Error in duplet definition");
                        }
                        int resolution = reader.getNextNumber();
                        if (reader.getNextChar() != '(')
                        {
                            throw new UnityException("Error in duplet definition");
                        }
                        Symbols plet = new Symbols();
                        for (int i = 0; i < numNotes; i++)
                        {
                            ReadNote(plet, reader);
                        }
                        if (reader.getNextChar() != ')')
                        {
                            throw new UnityException("Error in duplet definition");
                        }
                        for (int i = 0; i < plet.Count; i ++)
                        {
                            plet[i].SetTuplet(numNotes, resolution);
                            notes.Add(plet[i]);
                        }
                        // Adding information at the end of the tuplet
                        notes.Add(new SymbolTuplet(numNotes, resolution));
                        // Returns the group's last note, so a d or t prefix before T applies to
                        // that note only.
                        return plet[plet.Count-1];

                    // An unknown character is consumed and logged, and null is returned.
                    default:
                        Debug.LogError("Error loading level");
                        break;
                }
            }
            catch
            {
                Debug.LogError("Error reading notes in :" + reader.index);
            }

            return null;
        }
    }

    public class NoteReader
    {
        private string notes;
        /// <summary>
        /// Position of the next character to read; also printed by ReadNote when a token fails.
        /// </summary>
        public int index;

        public NoteReader(string notes)
        {
            this.notes = notes;
        }

        public char currentChar()
        {
            // At the end this returns the zero character instead of throwing, so lookahead there
            // compares against it.
            if (finish())
                return (char)0;

            return notes[index];
        }

        public char getNextChar()
        {
            char c = currentChar();
            // Advances even at the end, so index can pass notes.Length; finish still reports true
            // then.
            index++;
            return c;
        }

        public int getNextNumber()
        {
            int start = index;
            while (!finish() && char.IsNumber(currentChar()))
            {
                index++;
            }
            int length = index - start;
            if (length == 0)
            {
                Debug.Log("Error Reading, no number present");
            }
            // Takes the longest run of digits; with none, the substring is empty and int.Parse
            // throws a FormatException, which ReadNote's catch handles.
            return int.Parse(notes.Substring(start, length));
        }


        // Salta todos los separadores de secuencias para que el lector apunte a la siguiente 
        public bool NextSymbolList()
        {
            // Returns true only if at least one line break character was skipped, which LoadLevel
            // treats as the end of the current Symbols.
            int start = index;
            while (!finish() && currentChar() == '\n' || currentChar() == '\r')
                index++;

            // Si se han saltado algunas, se considera como siguiente
            return (start != index);
        }

        public bool finish()
        {
            return index >= notes.Length;
        }
    }
}
