/*
 * Fills an array with Number distinct random integers from minNum to maxNum inclusive, drawing
 * again whenever a value is already taken.
 */
using System;

namespace PELDELIO.WEB.Library
{
    public class fun
    {
        public static int[] GetRandomArray(int Number, int minNum, int maxNum)
        {

            int j;
            int[] result = new int[Number];

            Random r = new Random(Guid.NewGuid().GetHashCode());

            for (j = 0; j < Number; j++)
            {

                // Adding one makes maxNum reachable, since Next excludes its upper bound.
                int i = r.Next(minNum, maxNum + 1);
                int repeats = 0;

                for (int k = 0; k < j; k++)
                {

                    if (result[k] == i)
                    {

                        repeats++;
                    }

                }

                if (repeats == 0)
                {

                    result[j] = i;
                }
                else
                {

                    // Retries this slot; the range must hold at least Number values or this loop
                    // never ends.
                    j--;
                }

            }

            return result;
        }
    }
}
