/*
 * Maps a metadata category key to its localized filter label from the project resources. Any key
 * not listed, including null, returns an empty string.
 */
namespace IXVEVO.UnifiedLogin.Utilities
{
    internal class AvatarFilterNameConverter
    {
        public static string Convert(string metaDataCategory)
        {
            // Matching is exact and case-sensitive. For example, "RPG" maps to Filter_RPG, but
            // "rpg" falls through to the empty string.
            switch (metaDataCategory)
            {
                case "ActionAdventure":
                    return Properties.Resources.Filter_Action_Adventure;
                case "BattleRoyale":
                    return Properties.Resources.Filter_Battle_Royale;
                case "Creatures":
                    return Properties.Resources.Filter_Creatures;
                case "Family":
                    return Properties.Resources.Filter_Family;
                case "Fighting":
                    return Properties.Resources.Filter_Fighting;
                case "Horror":
                    return Properties.Resources.Filter_Horror;
                case "Items":
                    return Properties.Resources.Filter_Items;
                case "Miscellaneous":
                    return Properties.Resources.Filter_Miscellaneous;
                case "MOBA":
                    return Properties.Resources.Filter_MOBA;
                case "Pattern":
                    return Properties.Resources.Filter_Pattern;
                case "Racing":
                    return Properties.Resources.Filter_Racing;
                case "Retro":
                    return Properties.Resources.Filter_Retro;
                case "RPG":
                    return Properties.Resources.Filter_RPG;
                case "Shooter":
                    return Properties.Resources.Filter_Shooter;
                case "Simple":
                    return Properties.Resources.Filter_Simple;
                case "Simulator":
                    return Properties.Resources.Filter_Simulator;
                case "Sports":
                    return Properties.Resources.Filter_Sports;
                case "Survival":
                    return Properties.Resources.Filter_Survival;
                // The incoming key is spelled "Scifi" while the resource is Filter_SciFi, so the
                // spelling "SciFi" would not match this case.
                case "Scifi":
                    return Properties.Resources.Filter_SciFi;
                case "Fantasy":
                    return Properties.Resources.Filter_Fantasy;
            }

            // Callers get "" rather than null for an unknown or null category, so the result can
            // be shown without a null check.
            return "";
        }
    }
}
