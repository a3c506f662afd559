/*
 * WordData pairs an index with one word string.
 */
using UnityEngine;
using VALBEZA;

public class DefWords
{
    public struct WordData
    {
        public int index;
        public string word;
    }
}
