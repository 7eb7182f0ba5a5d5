namespace BrightAuthor.CalveTor {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ContentType", Namespace="ALROVIK.WebServices.DTO.2016.06")]
    public enum ContentType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Image = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Video = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Audio = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DynamicPlaylist = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TaggedPlaylist = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WebPage = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Other = 6,
    }
}
