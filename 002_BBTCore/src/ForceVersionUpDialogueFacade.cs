/*
 * Passes the URL to ForceVersionUpDialogueLogic and returns the dialogue DTO it builds.
 */
using BBTCore;

namespace BBTCore
{
    public class ForceVersionUpDialogueFacade
    {
        public ForceVersionUpDialogueDto GetDialogueInfo(string url)
        {
            return logic.GetVersionUpDialogueText(url);
        }
        public ForceVersionUpDialogueLogic logic = new ForceVersionUpDialogueLogic();
    }
}
