/*
 * Finds a position in a string by searching for a sequence of points in order, each search
 * starting at the index where the previous point was found, and yields the start of the last
 * point. Compatible runs the same walk but returns false instead of throwing, and Extract checks
 * it before calling GetPosition.
 */
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business
{
    [Serializable]
    public class Walk : IStringWalker
    {

        public string[] Point { get; protected set; }

        /// <summary>
        /// Rejects a null or empty array, or any null or empty point, with ArgumentNullException,
        /// so the walks never search for an empty string.
        /// </summary>
        public Walk(params string[] points)
        {
            WalkActionVerifier<string[], bool> verifier = (pts)=>
                                                          {
                                                              foreach (var s in pts)
                                                              {
                                                                  if (string.IsNullOrEmpty(s))
                                                                      return false;
                                                              }

                                                              return true;
                                                          };

            if (points==null || points.Length==0 || verifier(points)==false)
                throw new ArgumentNullException("none point cannot be empty or null");

            Point = points;
        }

        /// <summary>
        /// gets the index in the string, after complete the walk.
        /// </summary>
        public int GetPosition(string content)
        {
            int index = 0;
            
            for (int i = 0; i < Point.Length; ++i)
            {
                // Searching from the previous match's start, not its end, lets consecutive equal
                // points match the same spot; e.g. points "a","b" on "xaxb" give 1 and then 3.
                index = content.IndexOf(Point[i], index);
                
                if (index < 0)
                    throw new InvalidOperationException("Cannot navigate in this content, do you forgot to use IStringWalker.Compatible(string) method?");
            }

            return index;
        }

        /// <summary>
        /// Extract the content from last point, return the substring.
        /// </summary>
        public bool Extract(string content, out string block)
        {
            if (Compatible(content))
            {
                // The block begins with the last point's own text, e.g. "b" for the example above.
                block = content.Substring(GetPosition(content));
                return true;
            }

            block = string.Empty;
            return false;
        }

        /// <summary>
        /// Analyzes the string content and compare the integredy of pattern of walk.
        /// </summary>
        public bool Compatible(string content)
        {
            int index = 0;

            for (int i = 0; i < Point.Length; ++i)
            {
                index = content.IndexOf(Point[i], index);

                if (index <0)
                    return false;
            }

            return true;
        }


    }
}
