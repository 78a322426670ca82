/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Cyroto.Client.DOC.ProjectItem
{ 
 public class ProjectItemStub 
 { 
      public ProjectItemStub() 
     { 
     } 
 } 
} 
