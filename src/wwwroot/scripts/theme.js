// Module that ThemeService imports; each export is named in IjsObjectReferenceExtensions.
const darkQuery = () => window.matchMedia('(prefers-color-scheme: dark)');

export function isDarkTheme() {
    return darkQuery().matches;
}

// Calls back DarkModeStateChanged each time the system preference changes.
export function createThemeListener(dotNetRef) {
    darkQuery().addEventListener('change', e => dotNetRef.invokeMethodAsync('DarkModeStateChanged', e.matches));
}

export function getLocalStorage(key) {
    return localStorage.getItem(key);
}

export function setLocalStorage(key, value) {
    localStorage.setItem(key, value);
}

// Whether the element, or its descendant with the class, is wider than its box; no element is
// not overflown.
export function isOverflownWidthByReference(element, className) {
    if (!element) {
        return false;
    }
    const target = element.querySelector('.' + className) ?? element;
    return target.scrollWidth > target.clientWidth;
}
