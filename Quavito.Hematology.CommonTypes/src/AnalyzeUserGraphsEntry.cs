/*
 * Holds several named tables of entries, each tying a sample item type and an analysis-mode string
 * to the graphs listed for it; an entry whose match flag is false stands for its item type under
 * every mode. FilterMode narrows a table to the entries usable under a set of modes and keeps
 * every flag-false entry. ExtendToIncludeLisCompatibleModes can widen such a mode set first by
 * adding the N-suffixed counterparts of C, CD and CDR. IsMatch tests a single entry against both
 * an item type and a mode. The tables point at the shared static UserGraphType instances rather
 * than creating new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Entry state is set only by the constructor and read through getter-only properties; Graphs
    /// hands back the stored array itself, so writing to its elements changes the entry, including
    /// entries held in the static tables below.
    /// </summary>
    public class AnalyzeUserGraphsEntry
    {
        private ItemType itemType;
        /// <summary>
        /// When false, mode is ignored by both FilterMode and IsMatch, and the entry applies to
        /// every mode of its item type.
        /// </summary>
        private bool matchMode;
        /// <summary>
        /// Compared by ordinal, case-sensitive string equality against requested modes; the
        /// empty-string default is always replaced by whatever the constructor receives, null
        /// included.
        /// </summary>
        private string mode = string.Empty;
        private UserGraphType[] graphs;

        /// <summary>
        /// Stores the arguments as given with no checks; because srcGraphs is params, a call with
        /// no graphs yields an empty array, while the tables here pass explicit arrays that become
        /// the stored array.
        /// </summary>
        public AnalyzeUserGraphsEntry(ItemType srcItemType, bool srcMatchMode, string srcMode, params UserGraphType[] srcGraphs)
        {
            itemType = srcItemType;
            matchMode = srcMatchMode;
            mode = srcMode;
            graphs = srcGraphs;
        }

        public ItemType ItemType
        {
            get
            {
                return itemType;
            }
        }

        public bool MatchMode
        {
            get
            {
                return matchMode;
            }
        }

        public string Mode
        {
            get
            {
                return mode;
            }
        }

        public UserGraphType[] Graphs
        {
            get
            {
                return graphs;
            }
        }

        /// <summary>
        /// Returns a new array holding the entries of baseGraphs that apply under any of modes, in
        /// their original order. Example: filtering Bc68pUserGraphs with {"C", "CN"} yields the C
        /// entry, the BodyFluid entry and the CN entry, in table order. With an empty modes array
        /// only entries whose match flag is false remain. A null baseGraphs throws when enumerated,
        /// and a null modes throws from Contains only once an entry with the match flag set is
        /// reached.
        /// </summary>
        internal static AnalyzeUserGraphsEntry[] FilterMode(AnalyzeUserGraphsEntry[] baseGraphs, params string[] modes)
        {
            List<AnalyzeUserGraphsEntry> filteredResult = new List<AnalyzeUserGraphsEntry>();

            foreach (AnalyzeUserGraphsEntry entry in baseGraphs)
            {
                // Flag-false entries bypass the mode test, so entries such as the BodyFluid and
                // A1c ones survive any filter.
                if (!entry.matchMode)
                {
                    filteredResult.Add(entry);
                    continue;
                }

                // Exact match only: "CD" does not select "CDR" or "CDN", so an N-suffixed entry is
                // kept only if its own mode string is in the list, as
                // ExtendToIncludeLisCompatibleModes can supply.
                if (modes.Contains(entry.mode))
                {
                    filteredResult.Add(entry);
                }
            }

            return filteredResult.ToArray();
        }

        /// <summary>
        /// Returns a new array of modes: the input in order, including any duplicates it has,
        /// followed by CN, CDN and CDNR in that order for each of C, CD and CDR present. Example:
        /// {"CDR", "C"} gives {"CDR", "C", "CN", "CDNR"}; {"CD", "CDN"} stays {"CD", "CDN"} because
        /// the counterpart is already there. Other modes such as CR or R gain nothing. A null input
        /// yields an empty array, never null.
        /// </summary>
        internal static string[] ExtendToIncludeLisCompatibleModes(string[] srcAnalyseModes)
        {
            if (srcAnalyseModes == null)
            {
                return new string[0];
            }

            List<string> result = new List<string>();
            // Copying the input first leaves the caller's array unchanged and puts the original
            // modes ahead of the added ones.
            result.AddRange(srcAnalyseModes);

            // Each test runs against the original input, not the growing list, so an added mode
            // never triggers a further addition.
            if (srcAnalyseModes.Contains("C"))
            {
                UniqueAdd(result, "CN");
            }

            if (srcAnalyseModes.Contains("CD"))
            {
                UniqueAdd(result, "CDN");
            }

            if (srcAnalyseModes.Contains("CDR"))
            {
                UniqueAdd(result, "CDNR");
            }

            return result.ToArray();
        }

        /// <summary>
        /// Unlike FilterMode, this also requires the item type to be equal; the mode then matters
        /// only when the match flag is set. Example: the BodyFluid entry matches (BodyFluid, "X")
        /// for any string, while the Blood "CD" entry matches (Blood, "CD") but not (Blood, "cd")
        /// or (BodyFluid, "CD").
        /// </summary>
        public bool IsMatch(ItemType itemTypeCondition, string modeCondition)
        {
            if (this.itemType != itemTypeCondition)
            {
                return false;
            }

            // String == is ordinal and case-sensitive, and null equals only null.
            bool result = (!this.matchMode) || (this.mode == modeCondition);

            return result;
        }

        /// <summary>
        /// Appends addElement only when it is not already present, found by a linear scan; a null
        /// list is ignored without error.
        /// </summary>
        private static void UniqueAdd(List<string> srcList, string addElement)
        {
            if (srcList == null)
            {
                return;
            }

            if (srcList.Contains(addElement))
            {
                return;
            }

            srcList.Add(addElement);
        }

        #region 实例数据常量

        /// <summary>
        /// Eleven entries: C, CD, CR, CDR, R, CR8X and CDR8X for blood, one mode-independent
        /// BodyFluid entry, then CN, CDN and CDNR. Each N-suffixed entry carries the same graph
        /// list as its plain counterpart, so widening a mode list through
        /// ExtendToIncludeLisCompatibleModes adds entries that show the same graphs. Every mode
        /// entry containing R also lists RbcVhfResearch and RbcSctResearch.
        /// </summary>
        public static AnalyzeUserGraphsEntry[] Bc68pUserGraphs = new AnalyzeUserGraphsEntry[]
        {
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "C", new UserGraphType[] { UserGraphType.Wnb, UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CD", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Wnb, 
                                                                UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CR",  new UserGraphType[]{ UserGraphType.Ret, UserGraphType.PltoResearch, 
                                                                                    UserGraphType.RetextResearch, UserGraphType.Wnb, UserGraphType.RbcHist, 
                                                                                    UserGraphType.PltHist, UserGraphType.RbcVhfResearch,
                                                                                    UserGraphType.RbcSctResearch}),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDR", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Ret, 
                                                                        UserGraphType.PltoResearch, UserGraphType.RetextResearch,
                                                                        UserGraphType.Wnb, UserGraphType.RbcHist, UserGraphType.PltHist, 
                                                                        UserGraphType.RbcVhfResearch, UserGraphType.RbcSctResearch}),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "R", new UserGraphType[] { UserGraphType.Ret, UserGraphType.PltoResearch, 
                                                                UserGraphType.RetextResearch, UserGraphType.RbcVhfResearch, 
                                                                UserGraphType.RbcSctResearch}),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CR8X",  new UserGraphType[]{ UserGraphType.Ret, UserGraphType.PltoResearch, 
                                                                                    UserGraphType.RetextResearch, UserGraphType.Wnb, UserGraphType.RbcHist, 
                                                                                    UserGraphType.PltHist, UserGraphType.RbcVhfResearch,
                                                                                    UserGraphType.RbcSctResearch}),
             new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDR8X", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Ret, 
                                                                        UserGraphType.PltoResearch, UserGraphType.RetextResearch,
                                                                        UserGraphType.Wnb, UserGraphType.RbcHist, UserGraphType.PltHist, 
                                                                        UserGraphType.RbcVhfResearch, UserGraphType.RbcSctResearch}),
            new AnalyzeUserGraphsEntry(ItemType.BodyFluid, false,string.Empty, new UserGraphType[] { UserGraphType.Diff, UserGraphType.RbcHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CN", new UserGraphType[] { UserGraphType.Wnb, UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDN", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Wnb, 
                                                                UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDNR", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Ret, 
                                                                        UserGraphType.PltoResearch, UserGraphType.RetextResearch,
                                                                        UserGraphType.Wnb, UserGraphType.RbcHist, UserGraphType.PltHist, 
                                                                        UserGraphType.RbcVhfResearch, UserGraphType.RbcSctResearch})
        };

        /// <summary>
        /// Same eleven-mode layout as Bc68pUserGraphs, but no entry lists RbcVhfResearch or
        /// RbcSctResearch; the N-suffixed entries again repeat their plain counterparts' graphs.
        /// </summary>
        public static AnalyzeUserGraphsEntry[] Bc6000_75BaseUerGraphs = new AnalyzeUserGraphsEntry[]
        {
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "C", new UserGraphType[] { UserGraphType.Wnb, UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CD", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Wnb, 
                                                            UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CR", new UserGraphType[] { UserGraphType.Ret, UserGraphType.PltoResearch, 
                                                                        UserGraphType.RetextResearch, UserGraphType.Wnb, 
                                                                        UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDR", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Ret, 
                                                                        UserGraphType.PltoResearch, UserGraphType.RetextResearch,
                                                                        UserGraphType.Wnb, UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "R", new UserGraphType[] { UserGraphType.Ret, UserGraphType.PltoResearch, 
                                                                                    UserGraphType.RetextResearch }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CR8X", new UserGraphType[] { UserGraphType.Ret, UserGraphType.PltoResearch, 
                                                                        UserGraphType.RetextResearch, UserGraphType.Wnb, 
                                                                        UserGraphType.RbcHist, UserGraphType.PltHist }),
             new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDR8X", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Ret, 
                                                                        UserGraphType.PltoResearch, UserGraphType.RetextResearch,
                                                                        UserGraphType.Wnb, UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.BodyFluid, false,string.Empty, new UserGraphType[] { UserGraphType.Diff, UserGraphType.RbcHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CN", new UserGraphType[] { UserGraphType.Wnb, UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDN", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Wnb, 
                                                                UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDNR", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Ret, 
                                                                        UserGraphType.PltoResearch, UserGraphType.RetextResearch,
                                                                        UserGraphType.Wnb, UserGraphType.RbcHist, UserGraphType.PltHist })
        };

        /// <summary>
        /// Nine entries with no 8X modes; Baso stands where the other tables put Wnb for the
        /// C-based modes, and only the N-suffixed modes add Nrbc, so here CN and CDN differ from C
        /// and CD. The R entry lists neither Baso nor a histogram, and since FilterMode keeps table
        /// order, CN comes out ahead of CDR.
        /// </summary>
        public static AnalyzeUserGraphsEntry[] Bc68Graphs = new AnalyzeUserGraphsEntry[]
        {
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "C", new UserGraphType[] { UserGraphType.Baso, UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CD", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Baso, 
                                                            UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CR", new UserGraphType[] { UserGraphType.Baso, UserGraphType.Ret, 
                                                                UserGraphType.PltoResearch, UserGraphType.RetextResearch, 
                                                                UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CN", new UserGraphType[] { UserGraphType.Baso, UserGraphType.Nrbc, 
                                                                UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDR", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Baso, 
                                                                UserGraphType.Ret, UserGraphType.PltoResearch, UserGraphType.RetextResearch, 
                                                                UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDN", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Baso, 
                                                                UserGraphType.Nrbc, UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDNR", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Baso, 
                                                                UserGraphType.Ret, UserGraphType.PltoResearch, UserGraphType.RetextResearch, 
                                                                UserGraphType.Nrbc, UserGraphType.RbcHist, UserGraphType.PltHist }),
            new AnalyzeUserGraphsEntry(ItemType.Blood, true, "R", new UserGraphType[] { UserGraphType.Ret, UserGraphType.PltoResearch,
                                                                UserGraphType.RetextResearch }),
            new AnalyzeUserGraphsEntry(ItemType.BodyFluid, false, string.Empty, new UserGraphType[] { 
                                                            UserGraphType.Diff, UserGraphType.RbcHist })
        };

        /// <summary>
        /// Eight entries with no N-suffixed modes and no Wnb graph, so filtering with a list
        /// widened to CN, CDN or CDNR adds nothing here.
        /// </summary>
        public static AnalyzeUserGraphsEntry[] Bc60RVetGraphs = new AnalyzeUserGraphsEntry[]
        {
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "C", new UserGraphType[] { UserGraphType.RbcHist, 
                                                                        UserGraphType.PltHist }),
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CD", new UserGraphType[] { UserGraphType.Diff, 
                                                                        UserGraphType.RbcHist, UserGraphType.PltHist }),
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CR", new UserGraphType[] { UserGraphType.Ret, 
                                                                        UserGraphType.PltoResearch, UserGraphType.RetextResearch, 
                                                                        UserGraphType.RbcHist, UserGraphType.PltHist}),
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDR", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Ret, 
                                                                        UserGraphType.PltoResearch, UserGraphType.RetextResearch, 
                                                                        UserGraphType.RbcHist, UserGraphType.PltHist }),
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "R", new UserGraphType[] { UserGraphType.Ret, 
                                                                        UserGraphType.PltoResearch, UserGraphType.RetextResearch }),
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CR8X",new UserGraphType[] { UserGraphType.Ret, 
                                                                        UserGraphType.PltoResearch, UserGraphType.RetextResearch, 
                                                                        UserGraphType.RbcHist, UserGraphType.PltHist}),
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDR8X", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Ret, 
                                                                        UserGraphType.PltoResearch, UserGraphType.RetextResearch, 
                                                                        UserGraphType.RbcHist, UserGraphType.PltHist }),
                new AnalyzeUserGraphsEntry(ItemType.BodyFluid, false, string.Empty, new UserGraphType[] { 
                                                                UserGraphType.Diff, UserGraphType.RbcHist })
        };

        /// <summary>
        /// Same eight modes as Bc60RVetGraphs, with Wnb added to every C-based blood entry.
        /// </summary>
        public static AnalyzeUserGraphsEntry[] Bc75RVetGraphs = new AnalyzeUserGraphsEntry[]
        {
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "C", new UserGraphType[] { UserGraphType.Wnb, UserGraphType.RbcHist, 
                                                                        UserGraphType.PltHist }),
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CD", new UserGraphType[] { UserGraphType.Diff, UserGraphType.Wnb, 
                                                                        UserGraphType.RbcHist, UserGraphType.PltHist }),
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CR", new UserGraphType[] { UserGraphType.Ret,  
                                        UserGraphType.PltoResearch,  UserGraphType.RetextResearch, UserGraphType.Wnb,
                                        UserGraphType.RbcHist, UserGraphType.PltHist}),
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDR", new UserGraphType[] { UserGraphType.Diff,   UserGraphType.Ret,  
                                        UserGraphType.PltoResearch, UserGraphType.RetextResearch, UserGraphType.Wnb,
                                        UserGraphType.RbcHist, UserGraphType.PltHist }),
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "R", new UserGraphType[] {  UserGraphType.Ret,  
                                        UserGraphType.PltoResearch, UserGraphType.RetextResearch }),
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CR8X", new UserGraphType[] {  UserGraphType.Ret,
                                    UserGraphType.PltoResearch,  UserGraphType.RetextResearch, UserGraphType.Wnb,
                                    UserGraphType.RbcHist, UserGraphType.PltHist}),
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CDR8X", new UserGraphType[] { UserGraphType.Diff,   UserGraphType.Ret,  
                                    UserGraphType.PltoResearch, UserGraphType.RetextResearch, UserGraphType.Wnb,
                                    UserGraphType.RbcHist, UserGraphType.PltHist }),
                new AnalyzeUserGraphsEntry(ItemType.BodyFluid, false, string.Empty, new UserGraphType[] { 
                                                                        UserGraphType.Diff, UserGraphType.RbcHist })
        };

        /// <summary>
        /// A single CD entry with the match flag set and no BodyFluid entry, so filtering this
        /// table with any list lacking "CD" returns an empty array; it is the only table listing
        /// WbcHist.
        /// </summary>
        public static AnalyzeUserGraphsEntry[] Bc5000VetGraphs = new AnalyzeUserGraphsEntry[] 
        {
                new AnalyzeUserGraphsEntry(ItemType.Blood, true, "CD", new UserGraphType[] { 
                                                UserGraphType.WbcHist, UserGraphType.RbcHist, UserGraphType.PltHist, 
                                                UserGraphType.Diff })
        };

        /// <summary>
        /// One Blood entry with the match flag off: FilterMode keeps it for every mode list, and
        /// IsMatch accepts it for Blood under any mode string.
        /// </summary>
        public static AnalyzeUserGraphsEntry[] A1cGraphs = new AnalyzeUserGraphsEntry[]
        {
            new AnalyzeUserGraphsEntry(ItemType.Blood, false, string.Empty, new UserGraphType[] { UserGraphType.Chramato })
        };

        #endregion
    }
    
}
