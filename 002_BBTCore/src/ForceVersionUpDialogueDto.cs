/*
 * Data carriers for a forced version-up dialogue: a title and message with a list of per-version
 * detail entries.
 */
using System;
using System.Collections.Generic;

namespace BBTCore
{
    public class ForceVersionUpDialogueDto
    {
        public String Title {get;set;}
        public String Message {get;set;}
        public List<VersionUpDialogueDetailDto> DetailList {get;set;}
    }

    /// <summary>
    /// One line of the dialogue, tied to a version together with its target, charge and stage
    /// values.
    /// </summary>
    public class VersionUpDialogueDetailDto
    {
        public String Detail { get; set; }
        public String Version { get; set; }
        public VersionUpTarget Target { get; set; }
        public VersionUpCharge Charge { get; set; }
        public VersionUpStage Stage { get; set; }
    }
}
