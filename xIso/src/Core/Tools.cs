using System;

namespace xIso.Core
{
    
    /// <summary>
    /// Permet de changes le format de la taille
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// Permet de changer la taille en binaire
        /// </summary>
        /// <param name="size">Taille en entier</param>
        /// <param name="Extra">Accuracy</param>
        /// <returns></returns>
        public static string FormatSizeBinary(long size, int Extra = 2)
        {
            string[] Suffix = { " o", " Ko", " Mo", " Go", " To", " Po", " Eo", " Zo", " Yo" };

            double dblSByte = size;
            int i = 0;

            while (dblSByte >= 1024 && i < Suffix.Length)
            {
                dblSByte /= 1024.0;
                i++;
            }

            double rounded = Math.Round(dblSByte, Extra);
            return String.Format("{0:0.00}", rounded) + Suffix[i];
        }
    }
}
