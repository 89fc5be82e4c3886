using System.Collections.Generic;
using System.Linq;

namespace BBTCore
{
    /// <summary>
    /// Holds the choices of the data merge wizard between its screens until Release ends the flow.
    /// </summary>
    public class MergeFlowDataManager
    {
        private static MergeFlowDataManager? instance;

        public static MergeFlowDataManager Instance => instance ??= new MergeFlowDataManager();

        public MergeFlowData Data { get; } = new MergeFlowData();

        /// <summary>
        /// Data types whose app records the user chose to send; a type never chosen is not sent.
        /// </summary>
        private readonly HashSet<ValneVikMergeDataType> sendLocalDataTypes = new HashSet<ValneVikMergeDataType>();

        public static void Release()
        {
            instance = null;
        }

        public bool IsSendLocal(ValneVikMergeDataType dataType)
        {
            return sendLocalDataTypes.Contains(dataType);
        }

        public void SetSendLocaDataByMergeType(ValneVikMergeDataType dataType)
        {
            sendLocalDataTypes.Add(dataType);
        }

        public void CancelSendLocalDataByMergeType(ValneVikMergeDataType dataType)
        {
            sendLocalDataTypes.Remove(dataType);
        }

        /// <summary>
        /// Newest start first; null while no period has been selected.
        /// </summary>
        public List<MenstruationMaster>? GetSelectedMenstruationDataSorted()
        {
            return Data.SelectedMenstruationData?.OrderByDescending(entity => entity.Start).ToList();
        }

        public bool GetIsMegeFlowFromLastConfirm()
        {
            return Data.IsMegeFlowFromLastConfirm;
        }

        /// <summary>
        /// The wizard runs Menstruation, Bbt, Sex, Condition, Comment; Comment is the last step.
        /// </summary>
        public ValneVikMergeDataType GetNextMergeDataType(ValneVikMergeDataType dataType)
        {
            return dataType < ValneVikMergeDataType.Comment ? dataType + 1 : ValneVikMergeDataType.Comment;
        }

        public class MergeFlowData
        {
            /// <summary>
            /// Set by the final confirmation screen, so edits return there instead of walking on.
            /// </summary>
            public bool IsMegeFlowFromLastConfirm { get; set; }

            public List<MenstruationMaster>? SelectedMenstruationData { get; set; }
        }
    }
}
