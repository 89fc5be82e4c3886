
/*
 * Wraps a list of named purposes, each with a bool Status, compares two such lists by name, and
 * copies them one Purpose at a time so a clone can be edited apart from its source.
 */
namespace BBTCore;

/// <summary>
/// Purpose ご利用の目的管理データ
/// </summary>
public class PurposeDto
{
    public List<Purpose> Purposes { get; set; }

    public static bool operator ==(PurposeDto lhs, PurposeDto rhs)
    {
        bool leftNull = lhs is null;
        bool rightNull = rhs is null;

        if (leftNull && rightNull) return true;
        if (leftNull && !rightNull) return false;
        if (!leftNull && rightNull) return false;

        if (lhs.Purposes.Count == 0
        && rhs.Purposes.Count == 0) return true;

        // Only rhs entries drive this check: the first lhs entry with the same Name must have the
        // same Status, and an rhs entry with no lhs match counts as equal only while its Status is
        // false. E.g. lhs empty and rhs {A,false} gives true, rhs {A,true} gives false; lhs
        // entries missing from rhs are never examined.
        foreach (var rightItem in rhs.Purposes)
        {
            var item = lhs.Purposes.Where(l => l.Name == rightItem.Name).FirstOrDefault();
            if (item != null)
            {
                if (item.Status == rightItem.Status)
                    continue;
                return false;
            }

            if (rightItem.Status)
                return false;
        }
        return true;
    }

    public static bool operator !=(PurposeDto lhs, PurposeDto rhs)
    {
        return !(lhs == rhs);
    }

    public PurposeDto Clone()
    {
        // New Purpose objects are built, so Name and Status edits on the clone do not reach this
        // instance.
        var purposeDto = new PurposeDto { Purposes = new List<Purpose>() };
        if (Purposes.Count > 0)
        {
            var purposes = new List<Purpose>();
            foreach (var purpose in Purposes)
            {
                var purposeClone = new Purpose
                {
                    Name = purpose.Name,
                    Status = purpose.Status
                };
                purposes.Add(purposeClone);
            }
            purposeDto.Purposes = purposes;
        }
        return purposeDto;
    }
}
