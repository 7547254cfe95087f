/*
 * Converts Vietnamese text between Unicode, the legacy TCVN3 and VNI font encodings, and a plain
 * form with the diacritics removed. The letter tables are laid out by the same position as
 * arrUniChars, so a conversion looks up a character's index in the source table and reads the
 * entry at that index in the target table. The lookup dictionaries and sets are static and built
 * on first use by the Prepare methods, which the table-based converters call before reading them.
 * VNI input needs a small parser because one letter may take one or two characters, while TCVN3
 * and Unicode map one character to one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace ZenvoTor
{
    /// <summary>
    /// All members are static; the only state is the lookup tables built on first use and then
    /// shared by every call.
    /// </summary>
    public class FontConverter
    {
        /// <summary>
        /// Unicode letters whose positions are the shared index: an entry in arrTCVN3Chars or
        /// arrVNIChars at the same position encodes the same letter, and positions past the end of
        /// arrTCVN3Chars continue in arrTCVN3ExtChars.
        /// </summary>
        private static Char[] arrUniChars = { 'á','à','ả','ã','ạ','â','ă','ấ','ầ','ẩ','ẫ','ậ','é','è','ẻ','ẽ','ẹ','ê','ế','ề','ể','ễ','ệ','ó','ò','ỏ','õ','ọ','ô','ơ','ố','ồ','ổ','ỗ','ộ','ớ','ờ','ở','ỡ','ợ','í','ì','ỉ','ĩ','ị','ú','ù','ủ','ũ','ụ','ư','ứ','ừ','ử','ữ','ự','ý','ỳ','ỷ','ỹ','ỵ','Đ','đ','ắ','ằ','ẳ','ẵ','ặ','Ă','Â','Ê','Ô','Ơ','Ư','Á','À','Ả','Ã','Ạ','Ắ','Ằ','Ẳ','Ẵ','Ặ','Ấ','Ầ','Ẩ','Ẫ','Ậ','É','È','Ẻ','Ẽ','Ẹ','Ế','Ề','Ể','Ễ','Ệ','Ó','Ò','Ỏ','Õ','Ọ','Ố','Ồ','Ổ','Ỗ','Ộ','Ớ','Ờ','Ở','Ỡ','Ợ','Í','Ì','Ỉ','Ĩ','Ị','Ú','Ù','Ủ','Ũ','Ụ','Ứ','Ừ','Ử','Ữ','Ự','Ý','Ỳ','Ỷ','Ỹ','Ỵ' };
        /// <summary>
        /// TCVN3 code for each arrUniChars position up to this array's own length, which the
        /// converters store as LenTcvn3 and use as the boundary.
        /// </summary>
        private static Char[] arrTCVN3Chars = { '¸','µ','¶','·','¹','©','¨','Ê','Ç','È','É','Ë','Ð','Ì','Î','Ï','Ñ','ª','Õ','Ò','Ó','Ô','Ö','ã','ß','á','â','ä','«','¬','è','å','æ','ç','é','í','ê','ë','ì','î','Ý','×','Ø','Ü','Þ','ó','ï','ñ','ò','ô','\x0ad','ø','õ','ö','÷','ù','ý','ú','û','ü','þ','§','®','¾','»','¼','½','Æ','¡','¢','£','¤','¥','¦' };
        /// <summary>
        /// TCVN3 (ABC) has no codes of its own for capitals with tone marks: its capital fonts show
        /// them with the small letters' codes. Those codes stand here for the Unicode entries past
        /// the main table, so TcvnToUni gives them back as small letters.
        /// </summary>
        private static Char[] arrTCVN3ExtChars = { '¸','µ','¶','·','¹','¾','»','¼','½','Æ','Ê','Ç','È','É','Ë','Ð','Ì','Î','Ï','Ñ','Õ','Ò','Ó','Ô','Ö','ã','ß','á','â','ä','è','å','æ','ç','é','í','ê','ë','ì','î','Ý','×','Ø','Ü','Þ','ó','ï','ñ','ò','ô','ø','õ','ö','÷','ù','ý','ú','û','ü','þ' };
        /// <summary>
        /// VNI spelling for each arrUniChars position, one or two characters; every two-character
        /// entry starts with a character from arrVNIBaseChars, and the one-character entries are
        /// whole letters on their own, so the parsers only try a pair after a base character.
        /// </summary>
        private static String[] arrVNIChars = { "aù","aø","aû","aõ","aï","aâ","aê","aá","aà","aå","aã","aä","eù","eø","eû","eõ","eï","eâ","eá","eà","eå","eã","eä","où","oø","oû","oõ","oï","oâ","ô","oá","oà","oå","oã","oä","ôù","ôø","ôû","ôõ","ôï","í","ì","æ","ó","ò","uù","uø","uû","uõ","uï","ö","öù","öø","öû","öõ","öï","yù","yø","yû","yõ","î","Ñ","ñ","aé","aè","aú","aü","aë","AÊ","AÂ","EÂ","OÂ","Ô","Ö","AÙ","AØ","AÛ","AÕ","AÏ","AÉ","AÈ","AÚ","AÜ","AË","AÁ","AÀ","AÅ","AÃ","AÄ","EÙ","EØ","EÛ","EÕ","EÏ","EÁ","EÀ","EÅ","EÃ","EÄ","OÙ","OØ","OÛ","OÕ","OÏ","OÁ","OÀ","OÅ","OÃ","OÄ","ÔÙ","ÔØ","ÔÛ","ÔÕ","ÔÏ","Í","Ì","Æ","Ó","Ò","UÙ","UØ","UÛ","UÕ","UÏ","ÖÙ","ÖØ","ÖÛ","ÖÕ","ÖÏ","YÙ","YØ","YÛ","YÕ","Î" };
        /// <summary>
        /// Each of these is also a one-character entry of arrVNIChars, so dicVni[mark.ToString()]
        /// always finds an index for it.
        /// </summary>
        private static Char[] arrVNIMarkChars = { 'í','ì','æ','ó','ò','î','Ñ','ñ','Í','Ì','Æ','Ó','Ò','Î' };
        /// <summary>
        /// Plain letters plus four VNI characters that are letters in their own right; a parser
        /// seeing one of these looks at the next character to decide whether the two form one
        /// letter.
        /// </summary>
        private static Char[] arrVNIBaseChars = { 'a','e','o','u','y','A','E','O','U','Y','ô','ö','Ô','Ö' };
        /// <summary>
        /// Map a character to its position in the matching table; Add in the Prepare methods throws
        /// on a repeated key, so each table must hold distinct entries.
        /// </summary>
        private static Dictionary<Char, int> dicUni, dicTcvn3, dicTcvn3Ext;
        private static Dictionary<String, int> dicVni;
        private static Dictionary<Char, int> dicVniMark;
        private static Dictionary<Char, int> dicVniBase;
        /// <summary>
        /// Hold the same keys as the dictionaries and serve the membership tests done before each
        /// dictionary read.
        /// </summary>
        private static HashSet<Char> sUni, sTcvn3, sTcvn3Ext;
        private static HashSet<String> sVni;
        private static HashSet<Char> sVniMark;
        private static HashSet<Char> sVniBase;
        /// <summary>
        /// -1 means not yet set; each converter copies the array length in on first use, and
        /// UniToTcvn and VniToTcvn use LenTcvn3 as the split between the main and extension TCVN3
        /// tables.
        /// </summary>
        private static int LenUni = -1;
        private static int LenTcvn3 = -1;
        private static int LenVni = -1;

        /// <summary>
        /// Builds dicUni and sUni on first call; later calls see both fields set and skip the
        /// loops.
        /// </summary>
        private static void PrepareUni()
        {
            if (dicUni == null)
            {
                dicUni = new Dictionary<Char, int>();
                for (int i = 0; i < arrUniChars.Length; i += 1)
                {
                    dicUni.Add(arrUniChars[i], i);
                }
            }
            if (sUni == null)
            {
                sUni = new HashSet<char>();
                for (int i = 0; i < arrUniChars.Length; i += 1)
                {
                    sUni.Add(arrUniChars[i]);
                }
            }
        }

        /// <summary>
        /// The extension table gets its own dictionary because its characters repeat ones in the
        /// main table, and a single dictionary could not hold a key at two positions.
        /// </summary>
        private static void PrepareTcvn3()
        {
            if (dicTcvn3 == null)
            {
                dicTcvn3 = new Dictionary<Char, int>();
                for (int i = 0; i < arrTCVN3Chars.Length; i += 1)
                {
                    dicTcvn3.Add(arrTCVN3Chars[i], i);
                }
            }
            if (dicTcvn3Ext == null)
            {
                dicTcvn3Ext = new Dictionary<Char, int>();
                for (int i = 0; i < arrTCVN3ExtChars.Length; i += 1)
                {
                    dicTcvn3Ext.Add(arrTCVN3ExtChars[i], i);
                }
            }

            if (sTcvn3 == null)
            {
                sTcvn3 = new HashSet<char>();
                for (int i = 0; i < arrTCVN3Chars.Length; i += 1)
                {
                    sTcvn3.Add(arrTCVN3Chars[i]);
                }
            }
            if (sTcvn3Ext == null)
            {
                sTcvn3Ext = new HashSet<char>();
                for (int i = 0; i < arrTCVN3ExtChars.Length; i += 1)
                {
                    sTcvn3Ext.Add(arrTCVN3ExtChars[i]);
                }
            }
        }

        /// <summary>
        /// Builds the VNI lookups once. sVniMark holds the stand-alone mark characters, and sVniBase
        /// holds the characters that may begin a two-character VNI letter.
        /// </summary>
        private static void PrepareVni()
        {
            // Each field is guarded separately, so one left null is rebuilt without touching the
            // others.
            if (dicVni == null)
            {
                dicVni = new Dictionary<String, int>();
                for (int i = 0; i < arrVNIChars.Length; i += 1)
                {
                    dicVni.Add(arrVNIChars[i], i);
                }
            }
            if (dicVniMark == null)
            {
                dicVniMark = new Dictionary<Char, int>();
                for (int i = 0; i < arrVNIMarkChars.Length; i += 1)
                {
                    dicVniMark.Add(arrVNIMarkChars[i], i);
                }
            }
            if (dicVniBase == null)
            {
                dicVniBase = new Dictionary<Char, int>();
                for (int i = 0; i < arrVNIBaseChars.Length; i += 1)
                {
                    dicVniBase.Add(arrVNIBaseChars[i], i);
                }
            }

            if (sVni == null)
            {
                sVni = new HashSet<string>();
                for (int i = 0; i < arrVNIChars.Length; i += 1)
                {
                    sVni.Add(arrVNIChars[i]);
                }
            }
            if (sVniMark == null)
            {
                sVniMark = new HashSet<char>();
                for (int i = 0; i < arrVNIMarkChars.Length; i += 1)
                {
                    sVniMark.Add(arrVNIMarkChars[i]);
                }
            }
            if (sVniBase == null)
            {
                sVniBase = new HashSet<char>();
                for (int i = 0; i < arrVNIBaseChars.Length; i += 1)
                {
                    sVniBase.Add(arrVNIBaseChars[i]);
                }
            }
        }

        /// <summary>
        /// Copies each character, replacing any letter found in arrUniChars by the VNI string at
        /// its position, so the result can be longer than the input; for example 'ệ' at position 22
        /// becomes "eä". A null argument throws at sConv.Length, and an empty one returns
        /// String.Empty.
        /// </summary>
        public static String UniToVni(String sConv)//chuyen mã giữa hai bang font
        {
            PrepareUni();
            PrepareVni();

            if (LenUni == -1) LenUni = arrUniChars.Length;
            if (LenVni == -1) LenVni = arrVNIChars.Length;

            String s = String.Empty;
            Char c;
            int i = 0;
            while (i < sConv.Length)
            {
                c = sConv[i];
                if (sUni.Contains(c))
                {
                    s += arrVNIChars[dicUni[c]];
                }
                else s += c;
                i++;
            }
            return s;
        }

        /// <summary>
        /// Reads VNI text left to right: a base character is joined with the next one when they
        /// form a letter, a stand-alone mark character converts alone, and other characters pass
        /// through the buffer x. For example "vieät" gives "việt": "vi" is buffered, then flushed
        /// when 'e' arrives, "eä" maps to position 22 'ệ', and the trailing 't' is flushed at the
        /// end.
        /// </summary>
        public static String VniToUni(String sConv)
        {
            PrepareUni();
            PrepareVni();

            if (LenUni == -1) LenUni = arrUniChars.Length;
            if (LenVni == -1) LenVni = arrVNIChars.Length;

            String s = String.Empty;
            int i = 0;
            int len = sConv.Length;
            String x = String.Empty;
            while (i < len)
            {
                Char c = sConv[i];
                if (sVniBase.Contains(c))
                {
                    // Flushes buffered plain characters first so the output keeps the input order.
                    if (x != String.Empty)
                    {
                        s += x;
                        x = String.Empty;
                    }
                    if (i < len - 1)
                    {
                        Char cnext = sConv[i + 1];
                        // A mark character after a base is a whole letter, so the base is kept as
                        // typed and the mark converts on its own; "aí" gives 'a' followed by the
                        // letter at position 40.
                        if (sVniMark.Contains(cnext))
                        {
                            s += c.ToString() + arrUniChars[dicVni[cnext.ToString()]];
                            i += 2;
                        }
                        else
                        {
                            String sTemp = c.ToString();
                            String sC = sTemp + cnext;
                            // The pair is tried before the single character, so "ôù" becomes one
                            // letter rather than the letter for "ô" followed by a buffered 'ù'.
                            if (sVni.Contains(sC))
                            {
                                s += arrUniChars[dicVni[sC]];
                                i += 2;
                            }
                            else
                            {
                                // With no pair, the base stands alone: 'ô', 'ö', 'Ô' and 'Ö' are
                                // one-character entries and convert, while a plain 'a' is not in
                                // sVni and is copied.
                                if (sVni.Contains(sTemp))
                                {
                                    s += arrUniChars[dicVni[sTemp]];
                                }
                                else s += sTemp;
                                i += 1;
                            }
                        }
                    }
                    else
                    {
                        // Last character of the input: no lookahead is possible, so only the
                        // single-character lookup is tried.
                        if (sVni.Contains(c.ToString())) s += arrUniChars[dicVni[c.ToString()]];
                        else s += c;
                        i += 1;
                    }
                }
                else if (sVniMark.Contains(c))
                {
                    if (x != String.Empty)
                    {
                        s += x;
                        x = String.Empty;
                    }
                    // Reached only when no base came just before, since a base consumes a
                    // following mark in the branch above.
                    s += arrUniChars[dicVni[c.ToString()]];
                    i += 1;//bo qua va chuyen nhay sang ky tu tiep
                }
                else
                {

                    // Other characters gather in x, at most two at a time; once two are held they
                    // are flushed, going through dicVni only if the pair is a VNI entry, and the
                    // new character starts the buffer. For example "bcd" buffers "bc", flushes it
                    // on 'd', and flushes "d" at the end.
                    if (x.Length == 2)
                    {
                        if (sVni.Contains(x)) s += arrUniChars[dicVni[x]];
                        else s += x;
                        x = c.ToString();
                    }
                    else x += c;
                    i += 1;
                    // Flushes the buffer when the input ends on a plain character; when it ends on
                    // a base or mark, x was already emptied in those branches.
                    if (i >= len) s += x;

                }
            }
            return s;
        }

        /// <summary>
        /// Maps each Unicode letter to one TCVN3 character by its arrUniChars position and copies
        /// everything else; 'á' at position 0 reads arrTCVN3Chars[0] and 'Á' at position 74 reads
        /// arrTCVN3ExtChars[0], and both give '¸'.
        /// </summary>
        public static String UniToTcvn(String sConv)//chuyen mã giữa hai bang font
        {
            PrepareUni();
            PrepareTcvn3();

            if (LenUni == -1) LenUni = arrUniChars.Length;
            if (LenTcvn3 == -1) LenTcvn3 = arrTCVN3Chars.Length;

            String s = String.Empty;
            for (int i = 0; i < sConv.Length; i += 1)
            {
                Char c = sConv[i];
                if (sUni.Contains(c))
                {
                    int index = dicUni[c];
                    // Indices beyond the main TCVN3 table read the extension table at an offset.
                    // For example, with LenTcvn3 = 74, index 74 reads arrTCVN3ExtChars[0].
                    if (index >= LenTcvn3)
                    {
                        s += arrTCVN3ExtChars[index - LenTcvn3];
                    }
                    else s += arrTCVN3Chars[index];
                }
                else s += c;
            }
            return s;
        }

        /// <summary>
        /// Reads only the main TCVN3 table, so each known code turns into the letter at the same
        /// position and any other character is copied.
        /// </summary>
        public static String TcvnToUni(String sConv)
        {
            PrepareUni();
            PrepareTcvn3();

            if (LenUni == -1) LenUni = arrUniChars.Length;
            if (LenTcvn3 == -1) LenTcvn3 = arrTCVN3Chars.Length;

            String s = String.Empty;
            int i = 0;
            while (i < sConv.Length)
            {
                Char c = sConv[i];
                if (sTcvn3.Contains(c))
                {
                    s += arrUniChars[dicTcvn3[c]];
                }
                else s += c;
                i += 1;
            }
            return s;
        }

        /// <summary>
        /// FormD splits each accented letter into a base letter and combining marks, the regex
        /// removes runs of marks from the Combining Diacritical Marks block, and the two Replace
        /// calls handle 'đ' and 'Đ', whose stroke is not a combining mark and survives
        /// normalization. For example "Việt" decomposes to "Vie", two marks and "t", and comes out
        /// as "Viet".
        /// </summary>
        public static String UniToUns(String sConv)
        {
            Regex regex = new Regex(@"\p{IsCombiningDiacriticalMarks}+");
            String strFormD = sConv.Normalize(System.Text.NormalizationForm.FormD);
            return regex.Replace(strFormD, String.Empty).Replace('\u0111', 'd').Replace('\u0110', 'D');
        }

        public static String TcvnToUns(String sConv)
        {
            // Goes through Unicode first, since UniToUns depends on Unicode normalization to find
            // the marks.
            return UniToUns(TcvnToUni(sConv));
        }

        public static String VniToUns(String sConv)
        {
            return UniToUns(VniToUni(sConv));
        }

        /// <summary>
        /// Maps each TCVN3 code straight to the VNI string at the same position without passing
        /// through Unicode; for example '¸' at position 0 becomes "aù". Only the main TCVN3 table
        /// is read, so characters outside it are copied.
        /// </summary>
        public static String TcvnToVni(String sConv)
        {
            PrepareTcvn3();
            PrepareVni();

            if (LenTcvn3 == -1) LenTcvn3 = arrTCVN3Chars.Length;
            if (LenVni == -1) LenVni = arrVNIChars.Length;

            String s = String.Empty;
            int i = 0;
            while (i < sConv.Length)
            {
                Char c = sConv[i];
                if (sTcvn3.Contains(c))
                {
                    s += arrVNIChars[dicTcvn3[c]];
                }
                else s += c;
                i += 1;
            }
            return s;
        }

        /// <summary>
        /// Same parse as VniToUni, but each letter index is turned into TCVN3: positions below
        /// LenTcvn3 read arrTCVN3Chars and higher ones read arrTCVN3ExtChars at index - LenTcvn3.
        /// </summary>
        public static String VniToTcvn(String sConv)
        {
            PrepareTcvn3();
            PrepareVni();

            if (LenTcvn3 == -1) LenTcvn3 = arrTCVN3Chars.Length;
            if (LenVni == -1) LenVni = arrVNIChars.Length;

            String s = String.Empty;
            int i = 0;
            int len = sConv.Length;
            String x = String.Empty;

            // Any exception stops the loop, and the method returns the text converted so far
            // without the rest of the input.
            try
            {
                while (i < len)
                {
                    Char c = sConv[i];
                    if (sVniBase.Contains(c))
                    {
                        if (x != String.Empty)
                        {
                            s += x;
                            x = String.Empty;
                        }
                        if (i < len - 1)
                        {
                            Char cnext = sConv[i + 1];
                            if (sVniMark.Contains(cnext))
                            {
                                // The base is copied and only the mark converts; for 'Í' at
                                // position 114 the code reads arrTCVN3ExtChars[114 - 74], that is
                                // arrTCVN3ExtChars[40].
                                int index = dicVni[cnext.ToString()];
                                if (index >= LenTcvn3) s += c.ToString() + arrTCVN3ExtChars[index - LenTcvn3];
                                else s += c.ToString() + arrTCVN3Chars[index];

                                i += 2;
                            }
                            else
                            {
                                String sTemp = c.ToString();
                                String sC = sTemp + cnext;
                                if (sVni.Contains(sC))
                                {
                                    // A pair such as "AÙ" at position 74 reads
                                    // arrTCVN3ExtChars[0], the same code that "aù" gives through
                                    // arrTCVN3Chars[0].
                                    int indexsC = dicVni[sC];
                                    if (indexsC >= LenTcvn3) s += arrTCVN3ExtChars[indexsC - LenTcvn3];
                                    else s += arrTCVN3Chars[indexsC];

                                    i += 2;
                                }
                                else
                                {
                                    // A lone base converts only if it is a one-character entry
                                    // such as 'ô'; a plain letter is copied as typed.
                                    if (sVni.Contains(sTemp))
                                    {
                                        int indexsTemp = dicVni[sTemp];
                                        if (indexsTemp >= LenTcvn3) s += arrTCVN3ExtChars[indexsTemp - LenTcvn3];
                                        else s += arrTCVN3Chars[indexsTemp];
                                    }
                                    else s += sTemp;
                                    i += 1;
                                }
                            }
                        }
                        else
                        {
                            if (sVni.Contains(c.ToString()))
                            {
                                int indexc = dicVni[c.ToString()];
                                if (indexc >= LenTcvn3) s += arrTCVN3ExtChars[indexc - LenTcvn3];
                                else s += arrTCVN3Chars[indexc];
                            }
                            else s += c;
                            i += 1;
                        }
                    }
                    else if (sVniMark.Contains(c))
                    {
                        if (x != String.Empty)
                        {
                            s += x;
                            x = String.Empty;
                        }
                        // Only reached when no base came just before, so the mark is a whole
                        // letter and converts by its own index.
                        int index = dicVni[c.ToString()];
                        if (index >= LenTcvn3) s += arrTCVN3ExtChars[index - LenTcvn3];
                        else s += arrTCVN3Chars[index];

                        i += 1;//bo qua va chuyen nhay sang ky tu tiep
                    }
                    else
                    {
                        // Buffer handling matches VniToUni: plain characters are held two at a
                        // time and flushed in order before the next one is stored.
                        if (x.Length == 2)
                        {
                            if (sVni.Contains(x))
                            {
                                int indexx = dicVni[x];
                                if (indexx >= LenTcvn3) s += arrTCVN3ExtChars[indexx - LenTcvn3];
                                else s += arrTCVN3Chars[indexx];
                            }
                            else s += x;
                            x = c.ToString();
                        }
                        else x += c;
                        i += 1;
                        // Flushes what remains when the input ends on a plain character.
                        if (i >= len) s += x;

                    }
                }
            }
            catch
            {
                // ignored
            }
            return s;
        }
    }
}
