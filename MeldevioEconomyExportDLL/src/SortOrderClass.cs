/*
 * Keeps the sort order of fields, where a field takes part only when its SortNumber is 0 or more.
 * Those fields are ordered by SortNumber and renumbered from 0, and InsertSortItem moves one of
 * them to a chosen place, then renumbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Meldevio.Economy.ExportDLL
{
  public static class SortOrderClass
  {
    public static List<FieldClass> RecalculateSortOrderItems(List<FieldClass> InputFieldCol)
    {
      List<FieldClass> SortColList = new List<FieldClass>();
      for (int i = 0; i < InputFieldCol.Count; i++)
        if (InputFieldCol[i].SortNumber >= 0)
          SortColList.Add(InputFieldCol[i]);

      FieldClass swapF;
      bool swapped;
      // Bubble sort that swaps only on a strictly greater SortNumber, so fields with equal numbers
      // keep their list order; this is what lets an insertion win a tie.
      do
      {
        swapped = false;
        for (int i = 0; i < SortColList.Count - 1; i++)
        {
          if (SortColList[i].SortNumber > SortColList[i + 1].SortNumber)
          {
            swapF = SortColList[i];
            SortColList[i] = SortColList[i + 1];
            SortColList[i + 1] = swapF;
            swapped = true;
          }
        }
      }
      while (swapped);

      // Renumbering changes the shared FieldClass objects: SortNumbers 5, 2 and 9 become 1, 0 and
      // 2.
      for (int i = 0; i < SortColList.Count; i++)
        SortColList[i].SortNumber = i;

     
      return SortColList;
    }




    /// <summary>
    /// Counts fields by the same rule as RecalculateSortOrderItems but leaves their numbers
    /// unchanged.
    /// </summary>
    public static int GetSortOrderItemsCount(List<FieldClass> InputFieldCol)
    {
      int result = 0;
      for (int i = 0; i < InputFieldCol.Count; i++)
        if (InputFieldCol[i].SortNumber >= 0)
          result++;
      return result;
    }

    public static List<FieldClass> InsertSortItem(FieldClass SortItem, List<FieldClass> InputFieldCol)
    {
      for (int i = 0; i < InputFieldCol.Count; i++)
      {
        if (SortItem == InputFieldCol[i])
        {
          InputFieldCol.RemoveAt(i);
          break;
        }
      }
      // SortNumber is a place among the sorted fields: the item goes into the list just before
      // the sorted field now at that place, so it wins their tie, or last; clamped to the end.
      // A negative SortNumber still throws.
      List<FieldClass> SortColList = RecalculateSortOrderItems(InputFieldCol);
      if (SortItem.SortNumber > SortColList.Count)
        SortItem.SortNumber = SortColList.Count;
      
      // Example: sorted A=0, B=1, C=2 and SortItem.SortNumber 1. The item goes in just before B,
      // and the final recalculation gives A=0, item=1, B=2, C=3.
      InputFieldCol.Insert(SortItem.SortNumber < SortColList.Count ? InputFieldCol.IndexOf(SortColList[SortItem.SortNumber]) : InputFieldCol.Count, SortItem); 
      return RecalculateSortOrderItems(InputFieldCol);
    }

  }
}
