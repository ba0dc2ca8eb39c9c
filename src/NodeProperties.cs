/*
 * Names of DOM Node members, spelled as in script: NodeMethods lists the node's methods and
 * NodeProperties lists its properties.
 */
namespace Scot
{
    enum NodeMethods
    {
        appendChild,
        cloneNode,
        compareDocumentPosition,
        getFeature,
        getUserData,
        hasAttributes,
        hasChildNodes,
        insertBefore,
        isDefaultNamespace,
        isEqualNode,
        isSameNode,
        isSupported,
        lookupNamespaceURI,
        lookupPrefix,
        normalize,
        removeChild,
        replaceChild,
        setUserData
    }

    /// <summary>
    /// Tree links, naming and content properties of a node, such as parentNode and textContent.
    /// </summary>
    enum NodeProperties
    {
        attributes,
        baseURI,
        childNodes,
        firstChild,
        lastChild,
        localName,
        namespaceURI,
        nextSibling,
        nodeName,
        nodeType,
        nodeValue,
        ownerDocument,
        parentNode,
        prefix,
        previousSibling,
        textContent
    }
}
