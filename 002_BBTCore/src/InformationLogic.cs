/*
 * Two thin wrappers: InformationDataLogic fetches InformationData for a URL through
 * InformationService, and InformationLogic records notification ids through InformationDao and
 * checks whether an id has been stored.
 */
using System.Collections.Generic;

namespace BBTCore
{
    public class InformationDataLogic
    {
        public InformationService service = new InformationService();
        public virtual List<InformationData> GetInformationData(string url)
        {
            return this.service.GetInformation(url);
        }
    }

    public class InformationLogic
    {
        public InformationDao dao = new InformationDao();
        public Information entityForSaveOrEdit = new Information();

        /// <summary>
        /// Only the id is set on the new entity before InsertOrReplace.
        /// </summary>
        public virtual void SaveOrEdit(int notificationId)
        {
            Information information = new Information();
            information.InformationId = notificationId;
            this.dao.InsertOrReplace(information);
        }
        /// <summary>
        /// True exactly when the dao returns a row for the id.
        /// </summary>
        public virtual bool Exists(int notificationId)
        {
            Information information = dao.Select(notificationId);
            if (information != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
