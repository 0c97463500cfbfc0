/*
 * Adds just an array of options to the BaseResponse fields.
 */
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using Newtonsoft.Json;

namespace OBRIVIK.MOB.PRO.Shared.Models.Response
{
    public class OptionsResponse : BaseResponse
    {
        public OptionDTO[] OptionList { get; set; }
    }
}
