/*
 * Holds one block's symbols in order and tracks bars as they are added. Each separator closes a
 * bar, recording where it ends and the largest RealDuration seen in it. Meter symbols reset
 * MeterDuration and MeterNote from that point on. GetBar and GetMaxDuration answer lookups from
 * these two lists.
 */
using System.Collections.Generic;
using UnityEngine;


///<summary>
/// Lista de notas - La unidad minima de la partitura
/// Sigue estando estructurada en samples o muestras
///</summary>
namespace Rythm
{
    public class Symbols
    {
        private int currentBar;
        /// <summary>
        /// Running maximum of RealDuration for the open bar; starts at 0 and is reset to -1 after
        /// each separator.
        /// </summary>
        private float accDuration;
        private List<Symbol> list = new List<Symbol>();
        private List<float> barsDuration = new List<float>();
        /// <summary>
        /// For each closed bar, the list count just after its separator, which is the index where
        /// the next bar begins.
        /// </summary>
        private List<int> barsIndex = new List<int>();
        public float MeterNote = 4f;
        public int MeterDuration = 4;

        public Symbol this[int i]
        {
            get
            {
                return list[i];
            }
        }

        public int Bars
        {
            get
            {
                return barsIndex.Count;
            }
        }


        public int GetBar(int index)
        {
            int bar = 0;
            // Finds the first bar whose end lies beyond index: with barsIndex [4, 8], index 5
            // gives bar 1, while index 9, past every closed bar, falls through to 0.
            for (int i = 0; i < barsIndex.Count; i++)
            {
                if (barsIndex[i] > index)
                {
                    bar = i;
                    break;
                }
            }
            return bar;
        }

        // Return the duration of the bar where is the index
        public float GetBarMaxDuration(int i)
        {
            float duration = GetMaxDuration(GetBar(i));
            Debug.Log(">>> Duration:" + duration + " for index: " + i);
            return duration;
        }


        public float GetMaxDuration(int bar)
        {
            // There is one entry per closed bar, so a bar outside 0 to Bars-1 throws
            // ArgumentOutOfRangeException.
            return barsDuration[bar];
        }

        public int Count
        {
            get
            {
                return list.Count;
            }
        }

        public void Add(Symbol s)
        {
            list.Add(s);
            // Update acumulated
            accDuration = Mathf.Max(accDuration, s.RealDuration);
            //Next Bar?
            if (s.isSeparator())
            {
                // The separator itself counts toward the closing bar, both in its index and in its
                // max duration.
                int length = list.Count;
                currentBar++;
                barsIndex.Add(length);
                barsDuration.Add(accDuration);
                accDuration = -1;
            }
            // New Bar Size
            if (s.isMeter())
            {
                // The as cast yields a SymbolMeter for the meter symbols ReadNote creates.
                SymbolMeter m = s as SymbolMeter;
                MeterDuration = m.note;
                MeterNote = m.RealDuration;
            }
        }
    }
}
