/*
 * Turns the version-up dialogue text fetched for a URL into the DTO for the forced-update
 * dialogue. GetVersionUpDialogueText asks the service for the text and copies the title and
 * message. It then maps each detail entry's string-valued target, charge and stage onto enum
 * values. An unrecognised string falls back to the All member of that enum, so a detail entry is
 * never dropped because of a bad value.
 */
using System.Collections.Generic;

namespace BBTCore;

public class ForceVersionUpDialogueLogic
{
    /// <summary>
    /// Public and assigned inline, so it can be replaced after construction and before the first
    /// call.
    /// </summary>
    public VersionUpDialogueService service = new VersionUpDialogueService();

    /// <summary>
    /// When the service returns null, the result is still a new DTO, with Title, Message and
    /// DetailList left unset rather than a null return. Callers therefore only need to check the
    /// DTO's fields.
    /// </summary>
    public virtual ForceVersionUpDialogueDto GetVersionUpDialogueText(string url)
    {
        ForceVersionUpDialogueDto dto = new ForceVersionUpDialogueDto();
        // Stays null unless at least one detail exists, so DetailList is left unset for both a
        // null and an empty source list.
        List<VersionUpDialogueDetailDto> detailDtoList = null;

        VersionUpDialogueText text = service.GetInformation(url);
        if (text != null)
        {
            dto.Title = text.Title;
            dto.Message = text.Message;

            if (text.DetailList != null && text.DetailList.Count > 0)
            {
                detailDtoList = new List<VersionUpDialogueDetailDto>();
                foreach (VersionUpDialogueDetail detail in text.DetailList)
                {
                    VersionUpDialogueDetailDto detailDto = new VersionUpDialogueDetailDto();
                    detailDto.Version = detail.Version;
                    detailDto.Detail = detail.Detail;
                    // Matching is exact and case-sensitive. For example "local" in lower case, or
                    // a null Target, falls to the default branch and becomes All.
                    switch (detail.Target)
                    {
                        case "All":
                            detailDto.Target = VersionUpTarget.All;
                            break;
                        case "Local":
                            detailDto.Target = VersionUpTarget.Local;
                            break;
                        case "Login":
                            detailDto.Target = VersionUpTarget.Login;
                            break;
                        default:
                            detailDto.Target = VersionUpTarget.All;
                            break;
                    }

                    switch (detail.Charge)
                    {
                        case "All":
                            detailDto.Charge = VersionUpCharge.All;
                            break;
                        case "InCharge":
                            detailDto.Charge = VersionUpCharge.InCharge;
                            break;
                        case "NotInCharge":
                            detailDto.Charge = VersionUpCharge.NotInCharge;
                            break;
                        default:
                            detailDto.Charge = VersionUpCharge.All;
                            break;
                    }

                    // "BirthControll" and "Undefine" must match the source text exactly as spelled
                    // here. Any other value, including null, maps to All.
                    switch (detail.Stage)
                    {
                        case "All":
                            detailDto.Stage = VersionUpStage.All;
                            break;
                        case "BirthControll":
                            detailDto.Stage = VersionUpStage.BirthControll;
                            break;
                        case "Pregnancy":
                            detailDto.Stage = VersionUpStage.Pregnancy;
                            break;
                        case "DuringPregnancy":
                            detailDto.Stage = VersionUpStage.DuringPregnancy;
                            break;
                        case "Undefine":
                            detailDto.Stage = VersionUpStage.Undefine;
                            break;
                        default:
                            detailDto.Stage = VersionUpStage.All;
                            break;
                    }

                    detailDtoList.Add(detailDto);
                }

                dto.DetailList = detailDtoList;
            }
        }

        return dto;
    }
}
