/*
 * Paging state for list requests: a page number, the records per page, the total record count and
 * an All flag.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    public class PagingDTO
    {
        public int PageNumber { get; set; }
        public int PageRecords { get; set; }
        public int TotalRecords { get; set; }
        public bool All { get; set; }

        /// <summary>
        /// Leaves every number at 0 and All false.
        /// </summary>
        public PagingDTO() { }

        public PagingDTO(int pageNumber, int pageRecords, int totalRecords, bool all)
        {
            PageNumber = pageNumber;
            PageRecords = pageRecords;
            TotalRecords = totalRecords;
            All = all;
        }
    }
}
