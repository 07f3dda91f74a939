/*
 * Sorts cards by descending suit, deferring to the cards' own comparison within a suit.
 */
using System;
using System.Collections.Generic;

namespace FreeCell
{
    class CardSuitComparer : IComparer<Card>
    {
        public CardSuitComparer()
        {
        }

        public int Compare(Card x, Card y)
        {
        	if (x.Suit != y.Suit)
        	{
        		if (x.Suit < y.Suit) return 1;
        	}
            
        	else
            	return x.CompareTo(y);
            
            // Reached only when x's suit is higher.
            return -1;
        }
    }
}
