/*
 * Holds the fields of an InformationData entity in a plain object. It can be created empty or
 * filled from an entity.
 */
using System;

namespace BBTCore
{
    public class InformationDataDto
    {
        /// <summary>
        ///   コンストラクタ
        /// </summary>
        public InformationDataDto()
        {
        }

        /// <summary>
        ///   コンストラクタ
        /// </summary>
        public InformationDataDto(InformationData entity)
        {
            // Copies each field of the entity one by one; a null entity throws
            // NullReferenceException, and a field added to InformationData is not copied unless it
            // is also added here.
            Id = entity.Id;
            StartDay = entity.StartDay;
            EndDay = entity.EndDay;
            Title = entity.Title;
            Message = entity.Message;
            PositiveButton = entity.PositiveButton;
            NegativeButton = entity.NegativeButton;
            Url = entity.Url;
            AppWebViewFlag = entity.AppWebViewFlag;
        }

        public int Id { get; set; }
        public DateTime StartDay { get; set; }
        public DateTime EndDay { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string PositiveButton { get; set; }
        public string NegativeButton { get; set; }
        public string Url { get; set; }
        public bool AppWebViewFlag { get; set; }
    }
}
