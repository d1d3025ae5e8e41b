window.scrollToInDocument = id => document.getElementById(id)?.scrollIntoView();
window.ResizeService = (() => {
    let handler;
    return {
        subscribe(dotNetRef) {
            handler = () => dotNetRef.invokeMethodAsync('SetBrowserDimensions', window.innerWidth, window.innerHeight);
            window.addEventListener('resize', handler);
            return window.innerWidth;
        },
        unsubscribe() { window.removeEventListener('resize', handler); }
    };
})();
