/*
 * Tracks which words have already been used for each question type and decides whether a candidate
 * word clashes with them. InitStaticMember builds a static, symmetric table that rates each pair
 * of type numbers as NotSelectable or NotAutoSelect. It must run before any lookup, because the
 * lookups index that table. Each instance keeps one sorted word set per type index. AddWord and
 * DelWord maintain these sets, Clear empties them, and IsExistWord and IsExistWordOtherType scan
 * every set, weighing each hit by the table entry for the asked type and that set's type.
 */
using System;
using System.Collections.Generic;

namespace TestSysE
{
    public class DupWordCheck
    {
        // qtype別、resultをdup_type_mapを参照して単語重複判定
        private static DupTypeEnum[,] dup_type_map;

        /// <summary>
        /// One set per type index from 0 to MaxIniType, so a qtype indexes its own set directly;
        /// only the keys are ever read, and the value just repeats the word.
        /// </summary>
        private SortedList<string, string>[] appeared_words;

        /// <summary>
        /// Writes both [i, j] and [j, i] so a lookup gives the same answer whichever type is the
        /// row: NotSelectable when j is in the given list, otherwise NotAutoSelect.
        /// </summary>
        private static void SetDupMap(int i, int j, int[] not_selectable_types)
        {
            if (Array.IndexOf(not_selectable_types, j) >= 0)
            {
                // 最初から出題しない問題の場合
                dup_type_map[i, j] = DupTypeEnum.NotSelectable;
                dup_type_map[j, i] = DupTypeEnum.NotSelectable;
            }
            else
            {
                // 他の問題は自動選択では出題しない
                dup_type_map[i, j] = DupTypeEnum.NotAutoSelect;
                dup_type_map[j, i] = DupTypeEnum.NotAutoSelect;
            }
        }

        public DupWordCheck()
        {
            int i;

            // Sized to MaxIniType + 1 so every type number up to MaxIniType has its own set; each
            // slot gets a separate instance, which IsExistWordOtherType relies on when it finds a
            // set's index by reference.
            this.appeared_words = new SortedList<string, string>[Common.MaxIniType + 1];
			for (i = 0; i < this.appeared_words.Length; i++) this.appeared_words[i] = new SortedList<string, string>();
        }

        public static void InitStaticMember()
        {
            int i;
            int[] not_selectable_types = null;

            // Recreated on each call, so a second call rebuilds the whole table; row and column
            // NoIniType, and any lower index, are never written by the loops below and keep the
            // default DupTypeEnum value.
            dup_type_map = new DupTypeEnum[Common.MaxIniType + 1, Common.MaxIniType + 1];

            for (i = Common.NoIniType + 1; i <= Common.MaxIniType; i++)
            {
                // Each case picks the types whose words clash outright with type i; every listed
                // case includes i itself, so each of these types also clashes with its own earlier
                // words.
                switch (i)
                {
                    case Common.BL1E:
                        not_selectable_types = new int[] 
				        { 
					        Common.BL1E, Common.BL2E, Common.BL3E, Common.BL4E, 
					        Common.BL5E, Common.BL6E, Common.BL7E, Common.BL8E,
					        Common.BL9E, Common.BL10E, Common.BL11E, Common.BL12E,
					        Common.BL13E, Common.BL14E, Common.BL15E, Common.BL16E,
					        Common.BL17E, Common.BL18E, Common.BL19E, Common.BL20E,
					        Common.BL21E, Common.BL22E, Common.BL23E, Common.BL24E,
					        Common.BL25E, Common.BL26E, Common.BL27E, Common.BL28E,
					        Common.BL29E, Common.BL30E
				        };
                        break;
                    case Common.BL2E:
                    case Common.BL3E:
                        not_selectable_types = new int[] 
				        { 
					        Common.BL2E, Common.BL3E, Common.BL4E, Common.BL5E, 
					        Common.BL6E, Common.BL7E, Common.BL8E,
					        Common.BL9E, Common.BL10E, Common.BL11E, Common.BL12E,
					        Common.BL13E, Common.BL14E, Common.BL15E, Common.BL16E,
					        Common.BL17E, Common.BL18E, Common.BL19E, Common.BL20E,
					        Common.BL21E, Common.BL22E, Common.BL23E, Common.BL24E,
					        Common.BL25E, Common.BL26E, Common.BL27E, Common.BL28E,
					        Common.BL29E, Common.BL30E
				        };
                        break;
                    case Common.BL4E:
                        not_selectable_types = new int[] 
				        { 
					        Common.BL4E, Common.BL5E, Common.BL9E, Common.BL10E, 
					        Common.BL11E, Common.BL12E, Common.BL13E,
					        Common.BL14E, Common.BL15E, Common.BL16E, Common.BL17E,
					        Common.BL18E, Common.BL19E, Common.BL20E, Common.BL21E,
					        Common.BL22E, Common.BL23E, Common.BL24E, Common.BL25E,
					        Common.BL26E, Common.BL27E, Common.BL28E, Common.BL29E,
					        Common.BL30E
				        };
                        break;
                    case Common.BL5E:
                        not_selectable_types = new int[] 
				        {
					        Common.BL5E, Common.BL9E, Common.BL10E, Common.BL11E,
					        Common.BL12E, Common.BL13E, Common.BL14E, Common.BL15E, 
					        Common.BL16E, Common.BL17E, Common.BL18E, Common.BL19E, 
					        Common.BL20E, Common.BL21E, Common.BL22E, Common.BL23E,
					        Common.BL24E, Common.BL25E, Common.BL26E, Common.BL27E, 
					        Common.BL28E, Common.BL29E, Common.BL30E					
				        };
                        break;
                    case Common.BL6E:
                        not_selectable_types = new int[] 
				        {
					        Common.BL6E, Common.BL9E, Common.BL10E, Common.BL11E, 
					        Common.BL12E, Common.BL15E, Common.BL17E, Common.BL18E, 
					        Common.BL19E, Common.BL20E, Common.BL22E, Common.BL24E, 
					        Common.BL27E, Common.BL28E, Common.BL30E					
				        };
                        break;
                    case Common.BL7E:
                        not_selectable_types = new int[] 
				        {
					        Common.BL7E, Common.BL9E, Common.BL10E, Common.BL11E,
					        Common.BL12E, Common.BL15E, Common.BL17E, Common.BL18E, 
					        Common.BL19E, Common.BL20E, Common.BL22E, Common.BL24E, 
					        Common.BL27E, Common.BL28E, Common.BL30E					
				        };
                        break;
                    case Common.BL8E:
                        not_selectable_types = new int[] 
				        {
					        Common.BL8E, Common.BL9E, Common.BL10E, Common.BL11E,
					        Common.BL12E, Common.BL15E, Common.BL17E, Common.BL18E, 
					        Common.BL19E, Common.BL20E, Common.BL22E, Common.BL24E, 
					        Common.BL27E, Common.BL28E, Common.BL30E					
				        };
                        break;
                    case Common.BL9E:
                    case Common.BL10E:
                    case Common.BL30E:
                        not_selectable_types = new int[] 
				        {
					        Common.BL9E, Common.BL10E, Common.BL11E, Common.BL12E,
					        Common.BL13E, Common.BL14E, Common.BL15E, Common.BL16E, 
					        Common.BL17E, Common.BL18E, Common.BL19E, Common.BL20E, 
					        Common.BL21E, Common.BL22E, Common.BL23E, Common.BL24E,
					        Common.BL25E, Common.BL26E, Common.BL27E, Common.BL28E, 
					        Common.BL29E, Common.BL30E					
				        };
                        break;
                    case Common.BL11E:
                        not_selectable_types = new int[] 
				        {
					        Common.BL11E, Common.BL12E, Common.BL13E, Common.BL14E, 
					        Common.BL15E, Common.BL16E, Common.BL17E, Common.BL18E, 
					        Common.BL19E, Common.BL20E, Common.BL21E, Common.BL22E, 
					        Common.BL23E, Common.BL24E, Common.BL25E, Common.BL26E,
					        Common.BL27E, Common.BL28E, Common.BL29E, Common.BL30E					
				        };
                        break;
                    case Common.BL12E:
                        not_selectable_types = new int[] 
				        {
					        Common.BL12E, Common.BL13E, Common.BL14E, Common.BL15E, 
					        Common.BL16E, Common.BL17E, Common.BL18E, Common.BL19E, 
					        Common.BL20E, Common.BL21E, Common.BL22E, Common.BL23E, 
					        Common.BL24E, Common.BL25E, Common.BL26E, Common.BL27E,
					        Common.BL28E, Common.BL29E, Common.BL30E					
				        };
                        break;
                    case Common.BL13E:
                        not_selectable_types = new int[] 
				        {
					        Common.BL13E, Common.BL14E, Common.BL15E, Common.BL16E, 
					        Common.BL17E, Common.BL18E, Common.BL19E, Common.BL20E, 
					        Common.BL21E, Common.BL22E, Common.BL23E, Common.BL24E, 
					        Common.BL25E, Common.BL26E, Common.BL27E, Common.BL28E,
					        Common.BL29E, Common.BL30E					
				        };
                        break;
                    case Common.BL14E:
                        not_selectable_types = new int[] 
				        {
					        Common.BL14E, Common.BL15E, Common.BL16E, Common.BL17E, 
					        Common.BL18E, Common.BL19E, Common.BL20E, Common.BL21E, 
					        Common.BL22E, Common.BL23E, Common.BL24E, Common.BL25E, 
					        Common.BL26E, Common.BL27E, Common.BL28E, Common.BL29E,
					        Common.BL30E					
				        };
                        break;
                    case Common.BL15E:
                        not_selectable_types = new int[] 
				        {
					        Common.BL15E, Common.BL16E, Common.BL17E, Common.BL18E, 
					        Common.BL19E, Common.BL20E, Common.BL21E, Common.BL22E, 
					        Common.BL23E, Common.BL24E, Common.BL25E, Common.BL26E, 
					        Common.BL27E, Common.BL28E, Common.BL29E, Common.BL30E					
				        };
                        break;
                    case Common.BL16E:
                        not_selectable_types = new int[] 
				        {
					        Common.BL16E, Common.BL17E, Common.BL18E, Common.BL19E,
					        Common.BL20E, Common.BL21E, Common.BL22E, Common.BL23E, 
					        Common.BL24E, Common.BL25E, Common.BL26E, Common.BL27E, 
					        Common.BL28E, Common.BL29E, Common.BL30E					
				        };
                        break;
                    case Common.BL17E:
                    case Common.BL18E:
                    case Common.BL19E:
                    case Common.BL20E:
                    case Common.BL21E:
                    case Common.BL22E:
                    case Common.BL23E:
                    case Common.BL24E:
                    case Common.BL25E:
                    case Common.BL26E:
                    case Common.BL27E:
                    case Common.BL28E:
                    case Common.BL29E:
                        not_selectable_types = new int[] 
				        {
					        Common.BL17E, Common.BL18E, Common.BL19E, Common.BL20E,
					        Common.BL21E, Common.BL22E, Common.BL23E, Common.BL24E, 
					        Common.BL25E, Common.BL26E, Common.BL27E, Common.BL28E, 
					        Common.BL29E, Common.BL30E					
				        };
                        break;
                    default:
                        break;
                }

                // The diagonal entry is set separately because the inner loop starts at i + 1.
                SetDupMap(i, i, not_selectable_types);

                // Only pairs with j above i are written here, so the entry for a pair a < b comes
                // solely from a's list; for example BL17E and BL18E share the BL17E..BL29E list
                // and become NotSelectable, while BL6E and BL13E are in neither one's list and
                // become NotAutoSelect.
                for (int j = i + 1; j <= Common.MaxIniType; j++)
                {
                    SetDupMap(i, j, not_selectable_types);
                }
            }
        }

        /// <summary>
        /// Scans every type's set; a hit in a set whose pairing with qtype is NotSelectable returns
        /// dcExistSameQType at once, any other hit records dcExistOtherQType, and finding the word
        /// nowhere leaves dcNotExist.
        /// </summary>
        public DupCheckResult IsExistWord(string word, int qtype)
        {
            int i;
            DupCheckResult ret = DupCheckResult.dcNotExist;

            for (i = 0; i < this.appeared_words.Length; i++)
            {
                if (this.appeared_words[i].ContainsKey(word))
                {
                    if (dup_type_map[qtype, i] == DupTypeEnum.NotSelectable)
                    {
                        ret = DupCheckResult.dcExistSameQType;
                        break;
                    }
                    else
                    {
                        // No break here, so scanning continues and a later NotSelectable hit can
                        // still turn the result into dcExistSameQType.
                        ret = DupCheckResult.dcExistOtherQType;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Unlike IsExistWord, this skips sets paired with qtype as NotSelectable and returns
        /// dcExistOtherQType on the first NotAutoSelect set that holds the word, otherwise
        /// dcNotExist.
        /// </summary>
        public DupCheckResult IsExistWordOtherType(string word, int qtype)
        {
            foreach (SortedList<string, string> list in this.appeared_words)
            {
                // Array.IndexOf finds the set's type index by reference, which gives the right
                // index because the constructor filled each slot with a separate instance.
                if (dup_type_map[qtype, Array.IndexOf(this.appeared_words, list)] == DupTypeEnum.NotAutoSelect
                    && list.ContainsKey(word))
                {
                    return DupCheckResult.dcExistOtherQType;
                }
            }

            return DupCheckResult.dcNotExist;
        }

        public void AddWord(string word, int qtype)
        {
            // Type numbers outside NoIniType..MaxIniType are ignored without error; SortedList.Add
            // throws ArgumentException if the word is already in this type's set, so a word can be
            // added only once per type until it is deleted.
            if (qtype >= Common.NoIniType && qtype <= Common.MaxIniType)
            {
                this.appeared_words[qtype].Add(word, word);
            }
        }

        public void DelWord(string word, int qtype)
        {
            if (qtype >= Common.NoIniType && qtype <= Common.MaxIniType)
            {
				// SortedList.Remove has no effect when the word is absent, so deleting an unknown
				// word leaves the set unchanged.
				this.appeared_words[qtype].Remove(word);
            }
        }

        public void Clear()
        {
            int i;
            // Empties every set but keeps the set instances and the static table, so the object
            // can be reused without calling InitStaticMember again.
            for (i = 0; i < this.appeared_words.Length; i++)
            {
                this.appeared_words[i].Clear();
            }
        }
	}
}
