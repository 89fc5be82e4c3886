/*
 * Plain data holders for usage purposes. Purpose pairs a name with an on/off status, and
 * PurposeItemDto carries PurposeItem entries that add display text to a key and an enabled flag.
 */
using System;
using System.Collections.Generic;

namespace BBTCore
{
    public class Purpose
    {
        public string Name { get; set; }
        public Boolean Status { get; set; }
    }

    public class PurposeItemDto
    {
        public List<PurposeItem> PurposeItems { get; set; }
    }

    public class PurposeItem
    {
        // 利用目的名
        public string DisplayText { get; set; }
        // 利用目的キー
        public string Name { get; set; }
        // 状態
        public Boolean IsEnable { get; set; }
    }
}
